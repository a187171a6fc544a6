/*
 * Controls how this property appears: it is shown only for some tasks, reported as holding no
 * data, and given a fixed storage type.
 */
using System.Windows;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesReturnValueStrategy : TaskPropertiesStrategyBase, IPropertyVisible, IPropertyHasData, IPropertyStorageType
	{
        public TaskPropertiesReturnValueStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer) { }

        #region IPropertyVisible Members

        public bool IsVisible(bool defaultVisibility)
        {
            bool result = false;
            // Visible only when Task.IsProgram is true and the task is not the main program;
            // defaultVisibility is not read.
            if (Task.IsProgram && !(Task.IsMainProgram))
            {
                result = true;
            }
            return result;
        }

        #endregion

        #region IPropertyHasData Members

        public bool PropertyHasData()
        {
            // Reports no data for every task.
            return false;
        }

        #endregion

        #region IPropertyStorageType Members

        public char GetStorageType(char defaultStorageType)
        {
            // Returns '*' whatever default is passed in.
            return '*';
        }

        #endregion
	}
}
