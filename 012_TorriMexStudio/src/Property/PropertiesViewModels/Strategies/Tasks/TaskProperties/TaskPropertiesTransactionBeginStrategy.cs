/*
 * Supplies the values offered for this property and locks it for the main program or when the task
 * has no transaction mode.
 */
using System.Collections;
using System.Linq;
using System.Windows;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public partial class TaskPropertiesTransactionBeginStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly, IPropertyEnumSubset
	{
        public TaskPropertiesTransactionBeginStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // TskrData.TransMode equal to TransMode.None locks it for any task kind.
            return (Task.IsMainProgram || Task.TskrData.TransMode == TransMode.None);
        }

        #endregion

        #region IPropertyEnumSubset Members

        public IList GetEnumSubset()
        {
            // Takes the Val of each TransBeginOptions entry in order and boxes it to object for
            // the grid's non-generic IList.
            return TransBeginOptions.Select(n => n.Val).Cast<object>().ToList();
        }

        #endregion
	}
}
