using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories.Tables;
using Task = TorriMex.Studio.Program.Task;

namespace TorriMex.Studio.DataSource
{
    /// <summary>
    /// The columns of a task's own variables, seen as a data source of the task. It is opened as a
    /// child of the task when it is created; the task loads it with its other collections.
    /// </summary>
    public class VirtualDBH : DBHBase
    {
        public Task Task { get; private set; }

        public VirtualDBH(int isn, Task task, SetDirtyDelegate setDirtyDelegate)
            : base(() => new DataSourceDefinition(), isn, setDirtyDelegate)
        {
            Task = task;
            Open();
        }

        public override void Open()
        {
            Open(Task.Handle, Isn, DllObjectType.TaskVirtualDBH);
            // The base class opens the column collection.
            base.Open();
        }
    }
}
