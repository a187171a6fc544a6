/*
 * IsReadOnly returns true for every task, so this property can never be edited through the grid;
 * neither the task header nor defaultReadOnly is consulted.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesSourceFileNameStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
        public TaskPropertiesSourceFileNameStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return true;
        }

        #endregion
    }
}
