/*
 * Gives this property a fixed storage type and a lock that follows the task's TskrData.Mode, and
 * reports that the property holds no data.
 */
using System.Windows;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesInitialModeExpressionStrategy : TaskPropertiesStrategyBase, IPropertyStorageType, IPropertyReadOnly, IPropertyHasData
	{
		public TaskPropertiesInitialModeExpressionStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyStorageType Members

        public char GetStorageType(char defaultStorageType)
        {
            // Returns 'A' whatever default is passed in.
            return 'A';
        }

        #endregion

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Editable only when the task is not the main program and TskrData.Mode equals
            // InitialMode.ByExp; any other mode locks it.
            if (Task.IsMainProgram || (Task.TskrData.Mode != InitialMode.ByExp))
            {
                return true;
            }
            return false;
        }

        #endregion

        #region IPropertyHasData Members

        public bool PropertyHasData()
        {
            // Returns false for every task.
            return false;
        }

        #endregion
	}
}
