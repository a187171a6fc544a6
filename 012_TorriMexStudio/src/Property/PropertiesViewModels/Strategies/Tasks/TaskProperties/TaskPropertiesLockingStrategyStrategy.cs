/*
 * Supplies the values offered for this property and decides when it is locked from the task kind
 * and its transaction mode.
 */
using System.Linq;
using System.Windows;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public partial class TaskPropertiesLockingStrategyStrategy : TaskPropertiesStrategyBase, IPropertyEnumSubset, IPropertyReadOnly
	{
        public TaskPropertiesLockingStrategyStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyEnumSubset Members

        public System.Collections.IList GetEnumSubset()
        {
            // Projects each LockingStrategyOptions entry to its Val, boxed as object, keeping the
            // order of the options.
            return LockingStrategyOptions.Select(n => n.Val).Cast<object>().ToList();
        }

        #endregion

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Locked for the main program, when TskrData.TransMode equals TransMode.None, and for
            // browser or rich client tasks; any one of these is enough.
            if (Task.IsMainProgram || Task.TskrData.TransMode == TransMode.None ||
                Task.IsTaskBrowser || Task.IsTaskRichClient)
            {
                return true;
            }
            return false;
        }

        #endregion
	}
}
