/*
 * Pastes control data from the clipboard into the current editable form as an ICommand. The
 * clipboard format name is a fixed prefix plus the form's type identifier, so only data copied
 * from the same kind of form is found. CanExecute checks that the format is present and asks the
 * native wrapper whether the stored handle can be pasted into this form. Execute pastes inside a
 * designer transaction, reports any error code as a localized message box, and selects the new
 * controls.
 */
using System.ComponentModel.Design;
using com.torrimex.util;
using TorriMex.Studio.Forms;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Designer;
using Microsoft.VisualStudio.Shell;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Input;

namespace TorriMex.Studio.Designer.Menu
{
    class DesignerPasteExecutor : ICommand
    {
        private HostSurface hostSurface;

        public DesignerPasteExecutor(HostSurface hostSurface)
        {
            this.hostSurface = hostSurface;
        }

        public bool CanExecute(object parameter)
        {
            // Get a unique type indetifier for clipboard
            string clipboardType = hostSurface.FormTypeIdentifier();

            // If the format is missing, nothing is read from the clipboard.
            if (!Clipboard.ContainsData("MAGIC_CONTROLS_DATA" + clipboardType))
                return false;

            // The clipboard holds a native handle, not the control data itself.
            IntPtr clipHandle = (IntPtr)Clipboard.GetData("MAGIC_CONTROLS_DATA" + clipboardType);

            // The native check compares the form's control-data memory with the clipboard handle.
            return Bridge.StudioDllWrapper.Instance.CanPasteControls(hostSurface.CurrentEditableForm.DesignerComponentPeer.ParentForm.ControlsDataMEM.Handle, clipHandle);
        }

        public event EventHandler CanExecuteChanged;

        private void OnCanExecuteChanged(object sender, EventArgs e)
        {
            if (CanExecuteChanged != null)
                CanExecuteChanged(sender, e);
        }

        public void Execute(object parameter)
        {
            using (DesignerTransaction transaction = hostSurface.DesignerHost.CreateTransaction("Deleting controls"))
            {
                System.Drawing.Point location = new System.Drawing.Point();
                // With a null parameter, the context-menu point is converted to form client
                // coordinates. Any non-null parameter leaves the location at (0,0).
                if (parameter == null)
                {
                    location = hostSurface.CurrentEditableForm.PointToClient(hostSurface.ContextMenuPoint);
                }

                // Get a unique type indetifier for clipboard
                string clipboardType = hostSurface.FormTypeIdentifier();

                int[] newControls = null;
                // Any exception from reading the clipboard or pasting is swallowed, and the
                // transaction is still committed below.
                try
                {
                    IntPtr clipHandle = (IntPtr)Clipboard.GetData("MAGIC_CONTROLS_DATA" + clipboardType);
                    Bridge.StudioDllWrapper.MESSAGE_CODE rc = hostSurface.CurrentEditableForm.PasteControls(clipHandle, location, out newControls);
                    // NONE means success; any other code is shown as its localized text.
                    if (rc != Bridge.StudioDllWrapper.MESSAGE_CODE.NONE)
                    {
                        LocalizationEnumConverter converter = new LocalizationEnumConverter(typeof(Bridge.StudioDllWrapper.MESSAGE_CODE));
                        Studio.Utils.MgMessageBox.ErrorBox(converter.ConvertToString(rc));
                    }
                }
                catch
                {
                }

                transaction.Commit();

                // newControls stays null when the paste threw, and then the selection is left
                // unchanged.
                if (newControls != null)
                {
                    System.Collections.ArrayList pastedControls = new System.Collections.ArrayList(newControls);
                    this.hostSurface.SetSelectedComponents(pastedControls);
                }
            }
        }
    }
}
