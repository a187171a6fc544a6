/*
 * Holds the state shared by the task property strategies: the constructor captures the property
 * list, the task header and the view model, and the properties below read the current task through
 * that header.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskProperties
{
	public abstract class TaskPropertiesStrategyBase
	{
        protected MagicPropListBase list;
        protected TaskHeader taskHeader;
        protected TaskPropertiesViewModel viewModel;

        public TaskPropertiesStrategyBase(TaskPropertiesViewModel viewModel, IPropertyListContainer propertyListContainer)
        {
            this.list = propertyListContainer.PropList;
            // The container must be a TaskDetails, or this cast throws InvalidCastException.
            this.taskHeader = ((TaskDetails)propertyListContainer).TaskHeader;
            this.viewModel = viewModel;
        }
        public Task ParentTask
        {
            get { return taskHeader.Task.Parent; }
        }

        public Task Task
        {
            get { return taskHeader.Task; }
        }
	}
}
