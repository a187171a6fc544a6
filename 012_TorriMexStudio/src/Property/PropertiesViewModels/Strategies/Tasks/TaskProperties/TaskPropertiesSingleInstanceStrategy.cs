/*
 * Checks run in order with early returns: main program, then ParallelExecution off in the task
 * header, then rich client; each one locks the property.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesSingleInstanceStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
		public TaskPropertiesSingleInstanceStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (Task.IsMainProgram)
            {
                return true;
            }

            if (!Task.TaskHeader.ParallelExecution)
            {
                return true;
            }

            if (Task.IsTaskRichClient)
            {
                return true;
            }

            // Left editable only for a non-main task that is not rich client and has
            // ParallelExecution on.
            return false;
        }

        #endregion
	}
}
