/*
 * Base for table rows that belong to a task. Two rows are equal only when they have the same
 * runtime type, the same Task (compared with ==) and the same Isn. Property lists are built as
 * TaskElementPropList for that task.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program
{
    public abstract class TaskTableDataElementBase<DLLElementType> : TableDataElementBase<DLLElementType>, ITaskElement
        where DLLElementType : new()
    {
        public Task Task { get; protected set; }

        public TaskTableDataElementBase(Task task)
        {
            Task = task;
        }

        public override bool Equals(object o)
        {
            if (o == null)
                return false;
            if (GetType() != o.GetType())
                return false;
            return Task == ((TaskTableDataElementBase<DLLElementType>)o).Task &&
                this.Isn == ((ITableElement)o).Isn;
        }

        public override int GetHashCode()
        {
            // Type hash plus Isn stays consistent with Equals, since equal rows share both; rows
            // of the same type in different tasks can still collide.
            return GetType().GetHashCode() + this.Isn;
        }


        public override MagicPropList PropListFactory()
        {
            return new TaskElementPropList(this.Task);
        }

        public override MagicPropList PropListFactory(ModelType ModelType)
        {
            return new TaskElementPropList(this.Task, ModelType);
        }
    }
}
