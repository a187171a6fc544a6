/*
 * Locks the property for the main program, and otherwise only for rich client tasks with
 * Interactive off.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesForceRecordSuffixStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
        public TaskPropertiesForceRecordSuffixStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool result = false;
            if (Task.IsMainProgram)
            {
                result = true;
            }
            else
            {
                // Example: an interactive rich client task gives false here and stays editable, as
                // does any task that is not rich client.
                result = Task.IsTaskRichClient && !taskHeader.Interactive;
            }

            return result;
        }

        #endregion
	}
}
