/*
 * Gives the task hierarchy selection dialog what it needs to pick an IOForm: read-only columns, a
 * title, the source collection and a filter that accepts every item. SelectedItem turns a picked
 * form into a display index through a reference created on the task given at construction.
 * GetInitialSelectionPredicate reverses this: it rebuilds a reference from a display index and
 * matches forms against its parent index and ISN.
 */
using System;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.IOForms
{
	public class IOFormsTaskHierarchySelectionDialogData : ITaskHierarchySelectionDialogData
    {
        private Task task;

        public IOFormsTaskHierarchySelectionDialogData(object extraData)
        {
            // The extra data must be a Task, and any other object makes the cast throw.
            task = (Task)extraData;
        }

        public ReadOnlyColumnBuilder PresenterColumnBuilder
        {
            get { return new ReadOnlyColumnBuilder(new[] { "Name", "Area", "InterfaceType", "ReportNumber" }); }
        }

        public string DialogTitle
        {
            get { return Resources.IOForms_s; }
        }

        public TaskCompositeViewModelFactory.SourceCollectionDelegate SourceCollectionDelegate
        {
            get
            {
                return delegate(Task x)
                {
                    return x.IOForms;
                };
            }
        }

        public Predicate<object> IsItemShownDelegate
        {
            get { return (x => true); }
        }

        public object SelectedItem(ITableElement tableElement, int relativeParentIndex)
        {
            // The result is only the display index of a new reference to the form, made relative
            // to the given parent index.
            return task.CreateIOFormReference(tableElement.Isn, relativeParentIndex).DisplayIndex;
        }

        public Predicate<ITableElement> GetInitialSelectionPredicate(object searchItem, Task currentTask)
        {
            var ioFormReference = currentTask.CreateIOFormReference();
            // searchItem must be a boxed int, such as the value that SelectedItem returns.
            ioFormReference.DisplayIndex = (int)searchItem;

            return x =>
            {
                var ioForm = x as IOForm;
                if (ioForm == null)
                    return false;

                int relativeParent = 0;
                // A form matches when the relative parent index from currentTask to the form's
                // task equals the reference's parent, and its ISN equals the reference's ISN.
                currentTask.GetRelativeParentIndex(ioForm.Task, ref relativeParent);
                return ioFormReference.ReferencedElementKey.Parent == relativeParent && ioForm.Isn == ioFormReference.ReferencedElementKey.Isn;
            };
        }
    }

}
