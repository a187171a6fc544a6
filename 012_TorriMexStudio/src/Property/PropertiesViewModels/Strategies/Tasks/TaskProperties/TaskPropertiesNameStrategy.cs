/*
 * Handles the task name property: it marks the task modified before a new name is stored,
 * refreshes the properties title afterwards, and locks the name for the main program.
 */
using System.Windows;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public class TaskPropertiesNameStrategy : TaskPropertiesStrategyBase, IBeforeSetPropertyData, ISetPropertyData, IPropertyReadOnly
	{
        public TaskPropertiesNameStrategy(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer) : base(viewModel, propertyListContainer)
        {
        }

        /// <summary>
        /// Before save data
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        public void BeforeSetData(object oldValue, object newValue)
        {
            // Passes the task's Handle and true to HasBeenModified on the shared wrapper instance;
            // oldValue and newValue are not read.
            TorriMex.Studio.Bridge.StudioDllWrapper.Instance.HasBeenModified(taskHeader.Task.Handle, true);
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // Uses the view model's own taskHeader, not the base class field; when that is null,
            // the title refresh is skipped.
            if (viewModel.taskHeader != null)
                viewModel.taskHeader.RefreshPropertiesTitle();
        }

        #region IPropertyReadOnly Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readonlyStatus = false;
            // Only the main program gets a locked name.
            if (Task.IsMainProgram)
            {
                readonlyStatus = true;
            }
            return readonlyStatus;
        }

        #endregion
	}
}
