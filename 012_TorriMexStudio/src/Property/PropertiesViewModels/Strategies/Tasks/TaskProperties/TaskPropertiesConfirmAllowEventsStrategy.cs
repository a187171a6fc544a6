/*
 * Allows editing only for batch tasks and for rich client tasks whose header has Interactive off;
 * the main program and every other kind are locked.
 */
using System.Windows;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesConfirmAllowEventsStrategy : TaskPropertiesStrategyBase, IPropertyReadOnly
	{
        public TaskPropertiesConfirmAllowEventsStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readonlyStatus = false;
            bool main = false;

            if (Task.IsMainProgram)
            {
                readonlyStatus = true;
            }
            else
            {
                // The local main is set only for a non-interactive rich client task, not for the
                // main program.
                if (Task.IsTaskRichClient && !taskHeader.Interactive)
                {
                    main = true;
                }

                // Example: an interactive rich client task leaves main false and is not batch, so
                // it is locked.
                if (!Task.IsTaskBatch && !main)
                {
                    readonlyStatus = true;
                }
            }
            return readonlyStatus;
        }

        #endregion
	}
}
