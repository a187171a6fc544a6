/*
 * Supplies the values offered for this property and locks it for the main program or when
 * Task.TaskIsSqlSelect is true.
 */
using System.Collections;
using System.Linq;
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public partial class TaskPropertiesTransactionModeStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly, IPropertyEnumSubset
	{
        public TaskPropertiesTransactionModeStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return (Task.IsMainProgram || Task.TaskIsSqlSelect);
        }

        #endregion

        #region IPropertyEnumSubset Members

        public IList GetEnumSubset()
        {
            // Takes Val from each TransModeOptions entry in order, boxed as object, to build the
            // non-generic IList the grid expects.
            return TransModeOptions.Select(n => n.Val).Cast<object>().ToList();
        }

        #endregion
	}
}
