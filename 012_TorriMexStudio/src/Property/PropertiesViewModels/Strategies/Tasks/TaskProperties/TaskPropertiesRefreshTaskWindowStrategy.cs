/*
 * Locks the property for browser tasks, rich client tasks with either Interactive setting, and the
 * main program; any one flag is enough, and every other task can edit it.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesRefreshTaskWindowStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
        public TaskPropertiesRefreshTaskWindowStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return Task.IsTaskBrowser || Task.IsTaskRichClient || Task.IsMainProgram;
        }

        #endregion
	}
}
