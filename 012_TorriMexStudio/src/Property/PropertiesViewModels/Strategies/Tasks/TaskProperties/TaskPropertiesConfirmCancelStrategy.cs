/*
 * Locks the property for the main program and for any rich client task whose header has
 * Interactive off; interactive rich client tasks, browser tasks and all other kinds stay editable.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesConfirmCancelStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
        public TaskPropertiesConfirmCancelStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Starts unlocked; each branch can only turn the lock on.
            bool readonlyStatus = false;
            if (Task.IsMainProgram)
            {
                readonlyStatus = true;
            }
            else if (Task.IsTaskRichClient && !taskHeader.Interactive)
            {
                readonlyStatus = true;
            }
            return readonlyStatus;
        }

        #endregion
	}
}
