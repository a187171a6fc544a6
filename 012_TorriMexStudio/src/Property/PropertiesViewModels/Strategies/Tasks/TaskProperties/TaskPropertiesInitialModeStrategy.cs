/*
 * Provides the list of values offered for this property and locks it for the main program only.
 */
using System.Collections;
using System.Linq;
using System.Windows;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public partial class TaskPropertiesInitialModeStrategy : TaskPropertiesStrategyBase, IPropertyEnumSubset, IPropertyReadOnly
	{
		public TaskPropertiesInitialModeStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyEnumSubset Members

        public IList GetEnumSubset()
        {
            // Reads Val from each InitialModeOptions entry in order and boxes it to object, so the
            // grid gets a non-generic IList.
            return InitialModeOptions.Select(n => n.Val).Cast<object>().ToList();
        }

        #endregion

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Every non-main task may edit it, whatever its type or Interactive setting.
            if (Task.IsMainProgram)
            {
                return true;
            }
            return false;
        }

        #endregion
	}
}
