/*
 * Describes a call to a subtask of the current task. The subtask is stored by its number (isn) and
 * shown to users by its display index and name, both derived from the isn through the program. The
 * object listens to the program's task-header tree and to the header of the selected subtask. On
 * any change of either, it raises a change with an empty name so listeners refresh every property.
 * Changing SubtaskIsn moves the header subscription, and UnregisterEventHandlers detaches both
 * subscriptions along with the base handler.
 */
using System.Collections.Generic;
using TorriMex.Studio.Bridge;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program.Arguments;
using com.torrimex.util;
using System.Collections.Specialized;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program
{
    public class CallSubTaskOperation : CallOperationModeObject
    {
        private int subtaskIsn;
        public CallSubTaskOperation(Task task, BrkLevel breakLevel)            
            : base(task, breakLevel)
        {
            // This subscription lasts until UnregisterEventHandlers runs, so that method must be
            // called when the operation is discarded.
            task.Program.TaskHeadersTree.CollectionChanged += TaskTree_CollectionChanged;
        }

        public override CallOperationMode CallOperationMode
        {
            get { return CallOperationMode.CallSubtask; }
        }

        public int SubtaskIsn
        {
            get
            {
                return subtaskIsn;
            }
            set
            {
                if (subtaskIsn != value)
                {
                    // Both headers are looked up before the field changes, so the old lookup finds
                    // the header currently subscribed. Either lookup may return null, and that
                    // side is then skipped.
                    TaskHeader taskHeader = Task.GetSubTask(subtaskIsn);
                    TaskHeader newTaskHeader = Task.GetSubTask(value);
                    if (taskHeader != null)
                    {
                        taskHeader.PropertyChanged -= TaskHeader_PropertyChanged;
                    }
                    if (newTaskHeader != null)
                    {
                        newTaskHeader.PropertyChanged += TaskHeader_PropertyChanged;
                    }
                    // The field is assigned before the notifications are raised, so handlers that
                    // read SubTaskDisplayIndex see the new subtask.
                    subtaskIsn = value;
                    OnPropertyChanged("SubTaskDisplayIndex");
                    OnPropertyChanged("SubTaskName");
                }
            }
        }

        [PropertyUsedInHashCode]
        public int SubTaskDisplayIndex 
        { 
            get
            {
                // The display index is computed on each read by converting the stored isn through
                // the program, using this task's path.
                return Task.Program.SubTaskIsnToDisplayIndex(Task.Path, SubtaskIsn);
            }
            set
            {
                // The new index is applied through SubtaskIsn so header subscriptions and
                // notifications stay in step. An index that maps to the current isn does nothing.
                int isn = Task.Program.SubTaskDisplayIndexToIsn(Task.Path, value);
                if (isn != SubtaskIsn)
                {
                    SubtaskIsn = isn;
                }
            }
        }

        public string SubTaskName
        {
            get
            {
                string str = "";
                // A display index of 0 or less means no subtask is selected, and the name is then
                // empty.
                if (SubTaskDisplayIndex > 0)
                {
                    str = Task.Program.SubTaskName(Task.Path, SubTaskDisplayIndex);
                }
                return str;
            }
        }

        public override HashSet<Property.PropType> CallOperationProperties
        {
            get { return properties; }

        }

        public override void ConvertFromDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
        {
            // The value goes through the setter, so the loaded subtask's header is subscribed as
            // soon as the record is read.
            SubtaskIsn = dllElement.calledItemComplexIsn.ObjectIsn_;
            base.ConvertFromDllElement(dllElement);
        }

        public override void ConvertToDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
        {
            dllElement.calledItemComplexIsn.ObjectIsn_ = SubtaskIsn;
            base.ConvertToDllElement(dllElement);
        }

        public override ArgumentsDialogData GetArgumentsDialogData()
        {
            Task subtask = null;
            if (SubTaskDisplayIndex > 0)
            {
                // Display indexes are 1-based, so index 2 selects Children[1] of this task's node
                // in the header tree.
                DataElement.DataElementNode<TaskHeader> subtaskNode = Task.Program.TaskHeadersTree.Find(Task.Path).Children[SubTaskDisplayIndex - 1];
                // The subtask is opened and loaded, then unloaded before the dialog data is built.
                // With no subtask selected, null is passed instead.
                subtask = Task.OpenAndLoadSubTask(new TaskPath(subtaskNode.Path));
                subtask.UnLoad();
            }
            return new ArgumentsDialogData(ArgumentList, subtask, true, null, Task, false);
        }

        private void TaskTree_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // An empty property name tells INotifyPropertyChanged listeners that every property
            // may have changed. That covers the display index and name, which can shift when the
            // tree changes.
            OnPropertyChanged("");
        }
        private void TaskHeader_PropertyChanged(object sender, System.EventArgs e)
        {
            OnPropertyChanged("");
        }
        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            Task.Program.TaskHeadersTree.CollectionChanged -= TaskTree_CollectionChanged;
            // The lookup uses the current isn, which matches the header subscribed by the
            // SubtaskIsn setter.
            TaskHeader taskHeader = Task.GetSubTask(subtaskIsn);
            if (taskHeader != null)
            {
                taskHeader.PropertyChanged -= TaskHeader_PropertyChanged;
            }
        }
        /// <summary>
        /// This set is static and shared by every subtask call. The base class unions it with the
        /// common properties, giving 12 entries in total.
        /// </summary>
        static HashSet<Property.PropType> properties = new HashSet<Property.PropType>()
        {
            Property.PropType.Form,
            Property.PropType.SyncData,
            Property.PropType.DestinationFrame,
            Property.PropType.SubtaskId
        };
    }
}
