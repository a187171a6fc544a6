/*
 * Locks the property for the main program, browser tasks and rich client tasks, checking each with
 * an early return, and leaves every other task kind editable.
 */
using System.Windows;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesCloseTaskWindowStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
		public TaskPropertiesCloseTaskWindowStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (Task.IsMainProgram)
            {
                return true;
            }

            // Reached only for tasks that are not the main program; rich client tasks are locked
            // here whether or not they are interactive.
            if (Task.IsTaskBrowser || Task.IsTaskRichClient)
            {
                return true;
            }

            return false;
        }

        #endregion
	}
}
