/*
 * Supplies the task hierarchy selection dialog with what it needs to pick a user event: read-only
 * columns, a localized title, each task's UserEvents as the source, and a filter that shows every
 * item. It also builds an initial-selection predicate from a display index and turns the picked
 * row back into a display index. The task passed as extraData is kept for SelectedItem.
 */
using System;
using System.Threading.Tasks;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.UserEvents
{
    public class UserEventTaskHierarchySelectionDialogData : ITaskHierarchySelectionDialogData
    {
        private Task task;
        public UserEventTaskHierarchySelectionDialogData(object extraData)
        {
            task = (Task)extraData;
        }
        public ReadOnlyColumnBuilder PresenterColumnBuilder
        {
            // These property names become the dialog's read-only columns, in this order.
            get { return new ReadOnlyColumnBuilder(new[] { "Description", "TriggerType", "Trigger", "ParameterCount", "ForceExit", "Expose" }); }
        }

        public string DialogTitle
        {
            get { return Utils.Localization.GetStringByKey("UserEvents_s"); }
        }

        public TaskCompositeViewModelFactory.SourceCollectionDelegate SourceCollectionDelegate
        {
            get { return (x => x.UserEvents); }
        }

        public Predicate<object> IsItemShownDelegate
        {
            get { return (x => true); }
        }
        /// <summary>
        /// A positive display index selects the user event whose component global Isn, relative
        /// parent and Isn match the reference the index resolves to. Otherwise, if the current task
        /// has events, it recurses with the index from GetIndex. If the task has no events, its own
        /// header row is selected.
        /// </summary>
        public Predicate<ITableElement> GetInitialSelectionPredicate(object searchItem, Task currentTask)
        {
            var userEvent = currentTask.CreateEventReference();
            userEvent.DisplayIndex = (int)searchItem;

            if (userEvent.DisplayIndex > 0)
            {
                return (x =>
                        {
                            var cevent = x as UserEvent;
                            if (cevent == null) return false;
                            var relIndex = 0;
                            // GetRelativeParentIndex fills relIndex for the event's task, and that
                            // value must equal the reference's Parent for a match.
                            currentTask.GetRelativeParentIndex(cevent.Task, ref relIndex);
                            return userEvent.ReferencedElementKey.ComponentGlobalIsn == cevent.ComponentGlobalIsn &&
                                   userEvent.ReferencedElementKey.Parent == relIndex &&
                                   cevent.Isn == userEvent.ReferencedElementKey.Isn;
                        });
            }
            else
            {
                var taskEventsCount = currentTask.UserEvents.DataElementCollection.Items.Count;
                if (taskEventsCount > 0)
                {
                    var index = GetIndex(currentTask, taskEventsCount);
                    return GetInitialSelectionPredicate(index, currentTask);
                }
                else
                {
                    // Matches the task header row whose TaskId equals the current task's TaskId.
                    return t => t is Studio.Repositories.Programs.TaskHeader && ((Studio.Repositories.Programs.TaskHeader)t).TaskId.Equals(currentTask.TaskId);
                }
            }
        }

        /// <summary>
        /// Example: with a MaxDisplayIndex of 10 and 3 events in the current task, this returns 10
        /// - 3 + 1 = 8.
        /// </summary>
        private int GetIndex(Task currentTask, int currentTaskEventsCount)
        {
            var maxIndex = currentTask.CreateEventReference().MaxDisplayIndex;

            return maxIndex - currentTaskEventsCount + 1;
        }

        /// <summary>
        /// Returns 0 for rows that are not user events. An event of the main program builds its
        /// reference from its own task, and any other event from the task given at construction.
        /// Both use the row's Isn and the relative parent index.
        /// </summary>
        public object SelectedItem(ITableElement tableElement, int relativeParentIndex)
        {
            int index = 0;

            var userEventBase = tableElement as UserEvent;
            if (null != userEventBase)
            {
                var userEvent = userEventBase.Task.IsMainProgram ? userEventBase.Task : task;
                index = userEvent.CreateEventReference(tableElement.Isn, relativeParentIndex).DisplayIndex;
            }

            return index;
        }
    }
}
