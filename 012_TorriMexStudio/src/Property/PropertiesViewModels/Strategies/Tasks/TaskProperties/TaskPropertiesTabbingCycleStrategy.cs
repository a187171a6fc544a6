/*
 * Leaves the property editable only for a rich client task whose header has Interactive on.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesTabbingCycleStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
        public TaskPropertiesTabbingCycleStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }
        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Reduces to !IsTaskRichClient || !Interactive; example: a task that is not rich
            // client is locked by the first part even if Interactive is on.
            return !Task.IsTaskRichClient || 
                   (Task.IsTaskRichClient && !taskHeader.Interactive);
        }
        #endregion

	}
}
