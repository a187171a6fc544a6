/*
 * Shared base for task-line property strategies. The constructor requires a container that is
 * itself a TaskLine, and caches its property list and the line for subclasses.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.TaskItem;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks
{
    public abstract class TaskLineStrategyBase
    {
        #region Fields

        protected MagicPropListBase list;
        protected TaskLine taskLine;

        #endregion

        #region Constructors

        public TaskLineStrategyBase(IPropertyListContainer propertyListContainer)
        {
            list = propertyListContainer.PropList;
            taskLine = (TaskLine)propertyListContainer;
        }
        #endregion
    }
}
