/*
 * Decides whether this property is read-only from the task's type flags, reached through the base
 * class Task property, plus the header's Interactive setting.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesAllowEmptyDataviewStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
        public TaskPropertiesAllowEmptyDataviewStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Any one condition locks it: main program, browser, batch, TaskHasSeqFlow returning
            // true, or a rich client task with Interactive off.
            return Task.IsMainProgram || 
                    Task.IsTaskBrowser ||
                    Task.IsTaskBatch ||
                    Task.TaskHasSeqFlow() ||
                    (Task.IsTaskRichClient && !taskHeader.Interactive);
        }

        #endregion
	}
}
