/*
 * The property can be edited only when taskHeader.Task.IsTaskRichClient is true; the main-program
 * flag and all other flags play no part in the answer.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesInteractiveStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
        public TaskPropertiesInteractiveStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return !taskHeader.Task.IsTaskRichClient;
        }

        #endregion
	}
}
