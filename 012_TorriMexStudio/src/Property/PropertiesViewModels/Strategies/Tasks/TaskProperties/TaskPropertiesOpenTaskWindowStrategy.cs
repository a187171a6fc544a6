/*
 * Locks the property for browser tasks and for interactive rich client tasks; the main program is
 * not among the checks.
 */
using System.Windows;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesOpenTaskWindowStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
		public TaskPropertiesOpenTaskWindowStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // && binds tighter than ||, so a non-interactive rich client task stays editable while
            // an interactive one is locked.
            if (Task.IsTaskBrowser || 
                Task.IsTaskRichClient && taskHeader.Interactive)
            {
                return true;
            }
            return false;
        }

        #endregion
	}
}
