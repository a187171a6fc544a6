/*
 * Generic base for data elements that belong to a task: it adds to DataElementBase a Task
 * reference, given at construction and replaceable later through its public setter.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program
{
    public abstract class TaskDataElementBase<DLLElementType> : DataElementBase<DLLElementType>
        where DLLElementType : new()
    {
        #region Attributes and properties
        public Task Task { get; set; }

        #endregion

        #region Methods

        public TaskDataElementBase(Task task)
        {
            Task = task;
        }

        #endregion
    }
}
