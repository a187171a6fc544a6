/*
 * Supplies what a task hierarchy selection dialog needs to list IO devices: the columns shown, the
 * title, the IODevices collection read from each task, and filters that accept every item. The
 * task passed in as extra data lets SelectedItem turn a chosen row into a display index.
 * GetInitialSelectionPredicate goes the other way and turns a stored display index back into a
 * test that finds the matching device row.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using System;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Studio.Program.IODevices
{
    /// <summary>
    /// An implementation of ITaskHierarchySelectionDialogData for creating IO Device selection dialogs.
    /// </summary>
    public class IODevicesTaskHierarchySelectionDialogData : ITaskHierarchySelectionDialogData
    {
        private Task task;

        public IODevicesTaskHierarchySelectionDialogData(object extraData)
        {
            // The extra data must be a Task; a non-null object of any other type throws
            // InvalidCastException here.
            this.task = (Task)extraData;
        }

        public ReadOnlyColumnBuilder PresenterColumnBuilder
        {
            get { return new ReadOnlyColumnBuilder(new String[] { "Description", "MediaType", "Printer", "PrintDialogYNExp" }); }
        }

        public string DialogTitle
        {
            get { return TorriMex.Studio.Properties.Resources.IODevices_s; }
        }

        public TaskCompositeViewModelFactory.SourceCollectionDelegate SourceCollectionDelegate
        {
            get { return x => x.IODevices; }
        }

        public Predicate<object> IsItemShownDelegate
        {
            get { return x => true; }
        }

        public Predicate<object> DataFilter
        {
            get { return x => true; }
        }

        public object SelectedItem(ITableElement tableElement, Int32 relativeParentIndex)
        {
            // The chosen device is identified by its Isn and by how many levels above this task
            // its owner sits. The reference built from those two values yields the display index
            // that is returned.
            return this.task.CreateIODeviceReference(tableElement.Isn, relativeParentIndex).DisplayIndex;
        }

        public Predicate<ITableElement> GetInitialSelectionPredicate(object searchItem, Task currentTask)
        {
            var deviceVar = currentTask.CreateIODeviceReference();
            // The predicate below compares rows against this reference's ReferencedElementKey,
            // which is read after DisplayIndex is set from the search item.
            deviceVar.DisplayIndex = (Int32)searchItem;

            return x =>
            {
                IODevice ioDevice = x as IODevice;
                if (ioDevice == null)
                    return false;

                int relativeIndex = 0;
                // A row matches only when its owning task sits at the reference's parent level and
                // its Isn equals the referenced Isn. Rows that are not IODevice never match.
                currentTask.GetRelativeParentIndex(ioDevice.Task, ref relativeIndex);
                return deviceVar.ReferencedElementKey.Parent == relativeIndex && ioDevice.Isn == deviceVar.ReferencedElementKey.Isn;
            };
        }
    }
}
