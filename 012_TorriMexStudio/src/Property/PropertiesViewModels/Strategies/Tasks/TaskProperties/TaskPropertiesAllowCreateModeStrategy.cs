/*
 * Locks the property in the task properties grid only when the task header marks the main program;
 * every other task can edit it, and IsReadOnly never reads the defaultReadOnly argument passed in.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesAllowCreateModeStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
		public TaskPropertiesAllowCreateModeStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return taskHeader.IsMainProgram;
        }

        #endregion
	}
}
