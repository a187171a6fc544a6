/*
 * Implements only IPropertyHasData, and PropertyHasData returns false for every task, so this
 * property reports no data; it adds no read-only or visibility rule.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesMainDisplayStrategy : TaskPropertiesStrategyBase, IPropertyHasData
	{
		public TaskPropertiesMainDisplayStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyHasData Members

        public bool PropertyHasData()
        {
            return false;
        }

        #endregion
	}
}
