/*
 * Fills the pick-list variable collections from the native side. The data view list first takes
 * the parent task's data view items, skipping those built from logic, then appends the task's own
 * data view lines. The logic list holds only the task's own logic lines.
 */
using TorriMex.Studio.Bridge;
using System;
using System.Runtime.InteropServices;

namespace TorriMex.Studio.Program.Variables
{
    public class PicklistVariablesManager : VariablesManager
    {
        public PicklistVariablesManager(Task task) : base(task)
        {
        }

        protected override void FillDataViewVariablesCollection(Task task)
        {
            if (task.LogicalParent != null)
            {
                foreach (DisplayedVariableItem item in task.LogicalParent.PicklistVariablesManager.DataElementCollection)
                {
                    if (!item.IsFromLogic) // #3246081our parent DataView logic variables aren't shown to his child-task DataView
                    {
                        dataElementCollection.AddItem(item);
                    }
                }
            }

            FillFromUnmanagedSide(task.DataViewHandle, task, false);
        }

        protected override void FillLogicVariablesCollection(Task task)
        {
            FillFromUnmanagedSide(task.LogicHandle, task, true);
        }

        private void FillFromUnmanagedSide(int handle, Task curTask, bool isLogic)
        {
            // The native call returns the count and a pointer to an array of struct pointers; each
            // entry is read as a 32-bit value, and the cursor moves 4 bytes per entry.
            int elementCount = StudioDllWrapper.Instance.GetVariableLines(handle, out IntPtr ptrToArray);
            IntPtr marshalledMemory = ptrToArray;

            for (int i = 0; i < elementCount; ++i)
            {
                IntPtr ptrToStruct = new IntPtr(Marshal.ReadInt32(marshalledMemory));
                // The item is built from the copied struct before that native struct is freed, and
                // the array itself is freed after the loop.
                DisplayedVariableItem variableItem = new DisplayedVariableItem((StudioDllWrapper.DisplayedVariableItemData)Marshal.PtrToStructure(ptrToStruct, typeof(StudioDllWrapper.DisplayedVariableItemData)), curTask, isLogic);
                dataElementCollection.AddItem(variableItem);

                Marshal.FreeCoTaskMem(ptrToStruct);
                marshalledMemory += 4;
            }

            Marshal.FreeCoTaskMem(ptrToArray);
        }
    }
}
