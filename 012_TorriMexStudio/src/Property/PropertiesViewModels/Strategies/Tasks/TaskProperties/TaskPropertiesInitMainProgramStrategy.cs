/*
 * Three checks run in order, each returning true early: main program, ParallelExecution off in the
 * header, then rich client.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesInitMainProgramStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
		public TaskPropertiesInitMainProgramStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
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

            // Reached only by a non-main, non-rich client task with ParallelExecution on, which is
            // the one case left editable.
            return false;
        }

        #endregion
	}
}
