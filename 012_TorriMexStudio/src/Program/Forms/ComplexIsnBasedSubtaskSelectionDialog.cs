/*
 * Subtask selection dialog whose input and output are ComplexIsn values rather than display
 * indices. The constructor turns the incoming ComplexIsn into a display index through the task's
 * program and passes it to InitDialogWindow, and SelectedItem wraps the chosen SubtaskItem's Isn
 * back into a ComplexIsn.
 */
using System;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Program.Subtasks;

namespace TorriMex.Studio.Program.Forms
{
    class ComplexIsnBasedSubtaskSelectionDialog : SelectSubtaskDialog
    {
        public ComplexIsnBasedSubtaskSelectionDialog(
            Object selectedItem,
            Object extraData,
            Predicate<Object> filter,
            Studio.Forms.Dialog.Filters.IFilterFactory filterFactory)
        {
            int initSelection = 0;
            ComplexIsn currentComplexIsn = new ComplexIsn(Property.MagicObjects.Program);
            if (selectedItem != null)
            {
            	currentComplexIsn = (ComplexIsn)selectedItem;
                // extraData must be a Task whenever selectedItem is non-null; the index is looked
                // up by the task's path and the subtask isn.
                initSelection = ((Task)extraData).Program.SubTaskIsnToDisplayIndex(((Task)extraData).Path, currentComplexIsn.Isn);
            }

            InitDialogWindow(initSelection, extraData, filter, filterFactory);
        }

        public override object SelectedItem
        {
            get
            {
                if (contentProvider.Data == null)
                {
                    // Null means no subtask was chosen.
                    return null;
                }

                // A new ComplexIsn is built, and only the Isn is copied from the chosen row.
                return new ComplexIsn(Property.MagicObjects.Program)
                { Isn = ((SubtaskItem)contentProvider.Data).Isn };
            }
        }
    }
}
