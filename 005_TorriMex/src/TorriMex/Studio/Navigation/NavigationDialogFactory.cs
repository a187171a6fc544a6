/*
 * Builds the "Locate Object" dialog: a LocateObject view bound to the given
 * ParameterizedNavigationPathFactory as its data context, wrapped in an OK/Cancel content provider
 * and placed in a DialogWindow created with ProjectManager.VsMainWindow.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Navigation
{
    class NavigationDialogFactory
    {
        public DialogWindow CreateNavigationDialog(ref ParameterizedNavigationPathFactory data)
        {
            LocateObject ctrl = new LocateObject() { DataContext = data };

            OKCancelContentProvider contentProvider = new OKCancelContentProvider(null);
            contentProvider.ContentPresenter = ctrl;
            contentProvider.Title = "Locate Object";

            return new DialogWindow(contentProvider, ProjectManager.VsMainWindow, false,
                     System.Windows.WindowStyle.None);
        }
    }
}
