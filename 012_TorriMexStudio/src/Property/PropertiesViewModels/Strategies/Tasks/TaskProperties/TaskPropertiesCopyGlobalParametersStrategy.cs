/*
 * Only a task that is not the main program and whose header has ParallelExecution set can edit the
 * property; each check returns true early.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesCopyGlobalParametersStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
		public TaskPropertiesCopyGlobalParametersStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (Task.IsMainProgram)
            {
                return true;
            }

            // Example: a non-main task with ParallelExecution off is locked here.
            if (!Task.TaskHeader.ParallelExecution)
            {
                return true;
            }

            return false;
        }

        #endregion
	}
}
