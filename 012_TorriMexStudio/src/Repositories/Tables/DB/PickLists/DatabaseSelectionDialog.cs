/*
 * Shows a modal pick list of environment databases and returns the chosen database's name. The
 * constructor builds a DatabaseSelectionPresenter positioned on the given value, then wraps it in
 * a content provider and a borderless dialog owned by the main window. ShowDialog runs the dialog,
 * and SelectedItem reads the provider's data afterwards.
 */
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using com.torrimex.util;

namespace TorriMex.Studio.Repositories.Tables.DB.PickLists
{
    class DatabaseSelectionDialog : ISelectionDialog
    {
        private DialogWindow selectionWindow;
        private SelectionDialogContentProvider contentProvider;

        public DatabaseSelectionDialog(object selectedValue, DatabaseFilters filter, IFilterFactory filterFactory)
        {
            InitDialogWindow(selectedValue, filter, filterFactory);
        }

        private void InitDialogWindow(object selectedValue, DatabaseFilters filter, IFilterFactory filterFactory)
        {
            // selectedValue must be a string or null; any other type makes the cast throw.
            DatabaseSelectionPresenter presenter = new DatabaseSelectionPresenter((string)selectedValue , filter, filterFactory);
            contentProvider = new SelectionDialogContentProvider(presenter);
            contentProvider.Title = Resources.DatabaseList_s;

            selectionWindow = new DialogWindow(contentProvider, ProjectManager.VsMainWindow, true, WindowStyle.None);
        }

        public bool? ShowDialog()
        {
            return selectionWindow.ShowDialog();
        }

        public object SelectedItem
        {
            // Reads whatever database the provider holds at the time, so it is meant to be read
            // after ShowDialog returns; it assumes Data is an EnvironmentDatabase.
            get { return ((EnvironmentDatabase)contentProvider.Data).Name; }
        }
    }
}
