/*
 * Supplies the values the grid may offer for this property and locks the property for several task
 * kinds.
 */
using System.Linq;
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public partial class TaskPropertiesCacheStrategyStrategy : TaskPropertiesStrategyBase, IPropertyEnumSubset, IPropertyReadOnly
	{
        public TaskPropertiesCacheStrategyStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyEnumSubset Members

        public System.Collections.IList GetEnumSubset()
        {
            // Takes Val from each entry of CacheStrategyOptions in order and boxes it as object,
            // giving the grid a plain IList.
            return CacheStrategyOptions.Select(n => n.Val).Cast<object>().ToList();
        }

        #endregion

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {

            // The main program, a batch, browser or rich client task locks it; Interactive is not
            // checked.
            if (Task.IsMainProgram || Task.IsTaskBatch || Task.IsTaskBrowser || Task.IsTaskRichClient)
            {
                return true;
            }
            return false;
        }

        #endregion
	}
}
