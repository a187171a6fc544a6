/*
 * Keeps a task rule line's logic unit property hidden and read-only, whatever defaults are passed
 * in.
 */
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    class TaskRulesLogicUnitStrategy : TaskLineStrategyBase, IPropertyReadOnly, IPropertyVisible
    {
        public TaskRulesLogicUnitStrategy(Program.TaskItem.TaskLine taskLine) : base(taskLine) { }

        #region IPropertyVisible Members

        /// <summary>
        /// Implemented explicitly, so this IsReadOnly is reachable only through an
        /// IPropertyReadOnly reference.
        /// </summary>
        bool IPropertyReadOnly.IsReadOnly(bool defaultReadOnly)
        {
            return true;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            return false;
        }

        #endregion IPropertyVisible Members
    }
}
