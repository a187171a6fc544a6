/*
 * Implements ISelectionDialog for choosing a mobile device by name. The constructor builds the
 * presenter, the content provider and a modal DialogWindow owned by the main window. ShowDialog
 * displays it, and SelectedItem then reports the chosen device's Name.
 */
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.MobilePreview
{
    class MobileDeviceSelectionDialog : ISelectionDialog 
    {
        DialogWindow selectionWindow;
        MobileDeviceItemSelectionDialogContentProvider contentProvider;
        public MobileDeviceSelectionDialog(object selectedMobileDeviceName)
        {

            // A non-string argument throws InvalidCastException here, while null passes through as
            // a null name.
            InitDialogWindow((string)selectedMobileDeviceName);
        }

        private void InitDialogWindow(string selectedMobileDeviceName)
        {
            contentProvider = new MobileDeviceItemSelectionDialogContentProvider(new MobileDeviceItemSelectionPresenter(selectedMobileDeviceName));
            
            contentProvider.Title = Resources.MobileDevicesList_s;
            selectionWindow = new DialogWindow(contentProvider, ProjectManager.VsMainWindow, true, WindowStyle.None);
        }

        public bool? ShowDialog()
        {
            return selectionWindow.ShowDialog();
        }

        public object SelectedItem
        {
            get 
            {
                // The result is the device name rather than the item, which is the same form the
                // constructor accepts. It is null while nothing is selected.
                return contentProvider.Data == null ? null : ((MobileDeviceItem)contentProvider.Data).Name;
            }
        }
    }
}
