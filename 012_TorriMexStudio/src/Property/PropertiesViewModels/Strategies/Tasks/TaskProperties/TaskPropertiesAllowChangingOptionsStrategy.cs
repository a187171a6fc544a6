/*
 * Decides whether this task property is locked in the properties grid, using the task header that
 * the base class took from the property container.
 */
using System.Windows;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
    public class TaskPropertiesAllowChangingOptionsStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
    {
        public TaskPropertiesAllowChangingOptionsStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
            : base(viewModel, propertyListContainer) { }

        #region IPropertyReadOnly Members

        /// <summary>
        /// The result ignores defaultReadOnly: it is locked for the main program or a browser task,
        /// and for a rich client task whose header has Interactive off; any other task can edit it.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readonlyStatus = false;
            if (taskHeader.IsMainProgram || taskHeader.Task.IsTaskBrowser)
            {
                readonlyStatus = true;
            }
            else if (taskHeader.Task.IsTaskRichClient && !taskHeader.Interactive)
            {
                readonlyStatus = true;
            }
            return readonlyStatus;
        }

        #endregion
    }
}
