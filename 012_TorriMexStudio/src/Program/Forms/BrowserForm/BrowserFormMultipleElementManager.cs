/*
 * Keeps a managed collection of BrowserFormData rows that mirrors the parent form's controls.
 * Creating or deleting a line changes the form first, then rebuilds the whole collection from the
 * form and marks the manager dirty. UpdateCollection ends an editing session: it keeps or restores
 * the task state held by the DLL, then reloads the form's control list. The constructor fills the
 * collection immediately, so rows exist before the dialog shows them.
 */
using System.ComponentModel;
using System.Drawing;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.Forms.BrowserForm
{
    /*
     * Note: Unlike SubForms & Tables in a form (aka BrowserForm) ,the browser form controls is not a tasks
     * thus BrowserFormMultipleElementManager does not inherit from FormMultipleElementManager
     */
    public class BrowserFormMultipleElementManager : TaskMultipleElementManager
    {
        /// <summary>
        /// The form whose controls are listed; it is also where controls are created and deleted.
        /// </summary>
        private FormData parentForm;

        /// <summary>
        /// The collection is a managed one rather than DLL-backed, and it is filled from the form
        /// before the constructor returns.
        /// </summary>
        public BrowserFormMultipleElementManager(Task task, FormData parentForm) : 
            base(task, DataElement.DllObjectType.None) // DLLObject Unnecessary
        {
            dataElementCollection = new DataElementCollectionManaged(Log);
            this.parentForm = parentForm;
            FillBrowserFormCollection(parentForm);
        }

        /// <summary>
        /// Set by create, delete and property changes; ItemsEditingDialogContentProvider reads it
        /// to decide whether to ask about saving on close.
        /// </summary>
        public override bool IsDirty { get; set; }

        protected override NavigationHintBase NavigationHint
        {
            // The rows are edited in a dialog over the form, which has no tab of its own to
            // navigate to (as the form's template tags).
            get { return null; }
        }

        /// <summary>
        /// Always creates a browser edit control next to the current row's Isn, or passes -1 when
        /// there is no current row. The collection is then rebuilt, and the returned wrapper equals
        /// the new collection entry by Isn.
        /// </summary>
        internal override DataElement.ITableElement CreateLine(InsertLocation insertLocation, DataElement.ITableElement o)
        {
            var controlData = parentForm.CreateControl(ModelType.CtrlBrowserEdit, StudioDllWrapper.ControlSubType.None,
                                              o == null ? -1 : o.Isn, 0, Point.Empty, Size.Empty, 0, false, new ComplexIsn(MagicObjects.Model));

            var browserFormData = new BrowserFormData(controlData);
            FillBrowserFormCollection(parentForm);
            IsDirty = true;
            return browserFormData;
        }

        /// <summary>
        /// Requires a BrowserFormData row and reports success without checking the outcome of
        /// DeleteControl.
        /// </summary>
        internal override StudioDllWrapper.MESSAGE_CODE DeleteLine(DataElement.ITableElement element, object operationArgs)
        {
            parentForm.DeleteControl((element as BrowserFormData).controlData);
            FillBrowserFormCollection(parentForm);
            IsDirty = true;
            return StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS;
        }

        /// <summary>
        /// Any selected row can be deleted; deletion is refused only when nothing is selected.
        /// </summary>
        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            return CurrentItem != null;
        }

        internal override System.Type ElementType
        {
            get { return typeof(BrowserFormData); }
        }

        public override void CommitChanges(object currentEdit)
        {
            // Everything is saved
        }

        /// <summary>
        /// Every property change on a row marks the manager dirty after the base handling has run.
        /// </summary>
        public override void ScreenPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.ScreenPropertyChanged(sender, e);
            IsDirty = true;
        }

        /// <summary>
        /// Clears and refills the collection from the form's controls; each item is cast to
        /// ControlData, so an item of another type throws InvalidCastException.
        /// </summary>
        private void FillBrowserFormCollection(FormData ParentForm)
        {
            dataElementCollection.Items.Clear();
            foreach (DataElement.ITableElement c in ParentForm.ControlsDataMEM.Items)
            {
                var bfd = new BrowserFormData((ControlData)c);
                DataElementCollection.Items.Add(bfd);
            }
        }

        /// <summary>
        /// With save true, the task is marked dirty and the saved DLL state is dropped, so the
        /// edits remain. With save false, the saved state is restored, discarding the edits. In
        /// both cases the form's control list is reloaded so it matches the state that remains.
        /// </summary>
        public void UpdateCollection(bool save)
        {
            if (save)
            {
                Task.IsDirty = true;
                StudioDllWrapper.Instance.StateDrop(Task.Handle);
            }
            else
            {
                StudioDllWrapper.Instance.StateRestore(Task.Handle);
            }
            parentForm.ControlsDataMEM.InitData();
        }
    }
}
