/*
 * Creates TaskHeader instances and caches them by a task id built from a record's Isn, taskIsn and
 * ComponentGlobalIsn, so repeated records for the same id return the cached header object. Create
 * builds new headers through the base factory and refreshes cached ones from the new data.
 * CreateWithoutUnmarshal skips copying data entirely.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Repositories.Programs
{
    public class TaskHeaderFactory : DefaultDataElementFactory<TaskHeader>
    {
        private Dictionary<Program.TaskId, TaskHeader> taskHeaderByTaskId = new Dictionary<Program.TaskId, TaskHeader>();

        public override IDataElement Create(IntPtr marshalledData, object dataElementManager, PropertyChangeCallback propertychangeCallback)
        {
            TSKH tskh = (TSKH)Marshal.PtrToStructure(marshalledData, typeof(TSKH));
            TaskHeader taskHeader;
            // Only the three id fields are needed to build the key; the full record is read again
            // by the base factory or by Refresh.
            Program.TaskId taskId = new Program.TaskId(tskh.Isn, tskh.taskIsn, tskh.ComponentGlobalIsn);

            if (taskHeaderByTaskId.TryGetValue(taskId, out taskHeader))
            {
                return Refresh(taskHeader, marshalledData);
            }

            taskHeader = (TaskHeader)base.Create(marshalledData, dataElementManager, propertychangeCallback);
            taskHeaderByTaskId.Add(taskId, taskHeader);

            return taskHeader;
        }

        /// <summary>
        /// A cached header is returned unchanged, with no refresh. A new header gets only the
        /// callback and no data from the record, and is cached at once, so a later Create for the
        /// same id refreshes it instead of building another.
        /// </summary>
        public IDataElement CreateWithoutUnmarshal(IntPtr marshalledData, object dataElementManager, PropertyChangeCallback propertychangeCallback)
        {
            TSKH tskh = (TSKH)Marshal.PtrToStructure(marshalledData, typeof(TSKH));
            TaskHeader taskHeader;
            Program.TaskId taskId = new Program.TaskId(tskh.Isn, tskh.taskIsn, tskh.ComponentGlobalIsn);

            if (taskHeaderByTaskId.TryGetValue(taskId, out taskHeader))
            {
                return taskHeader;
            }

            taskHeader = new TaskHeader();
            taskHeader.PropertyChangeDelegate = propertychangeCallback;
            taskHeaderByTaskId.Add(taskId, taskHeader);
            return taskHeader;
        }
    }
}
