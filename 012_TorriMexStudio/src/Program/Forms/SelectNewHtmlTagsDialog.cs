/*
 * Lets the user pick a new HTML tag for a form. It lists HtmlRetrieveMultipleElementManager items
 * in a read-only pick list with Name and Type columns and a text search filter, shown in a dialog
 * owned by the main window. The window is built only when the manager reports that there is
 * something to show; otherwise ShowDialog returns false. After the dialog closes, SelectedItem
 * returns the content provider's data when it is an HtmlRetrieve.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Forms;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using Message=TorriMex.Studio.Utils.MgMessageBox;
using TorriMex.Studio.Program.Forms.BrowserForm;

namespace TorriMex.Studio.Program.Forms
{
	internal class SelectNewHtmlTagsDialog : ISelectionDialog
	{
		private DialogWindow selectNewTagsWindow;
        private SelectionDialogContentProvider contentProvider;

		public SelectNewHtmlTagsDialog(Task task, int parentFormIsn)
		{            
            InitDialogWindow(task, parentFormIsn);
		}

	    private void InitDialogWindow(Task task, int parentFormIsn)
	    {
	        var factory = new HtmlRetrieveMultipleElementManager(task, parentFormIsn);
	        // When the manager says there is nothing to show, both fields stay null.
	        if (factory.ShouldShowDialog)
	        {
                // The false argument and HelpWindowId.None are passed to the pick list along with
                // the two column names.
                var pickList = new PickListPresenter(new ReadOnlyColumnBuilder("Name", "Type"), false, HelpWindowId.None);
                var viewModel = new MultipleElementManagerViewModel(factory);
                viewModel.SetFilter(new TextSearchFilterFactory().CreateFilter());
                pickList.DataContext = viewModel;

                contentProvider = new SelectionDialogContentProvider(pickList);
	            contentProvider.Title = Resources.HtmlControlList_s;
		        selectNewTagsWindow = new DialogWindow(contentProvider,
	                                                 ProjectManager.VsMainWindow, true);
	        }
	    }

	    /// <summary>
	    /// With no window, this returns false as if the user had cancelled.
	    /// </summary>
	    public bool? ShowDialog()
		{
			return selectNewTagsWindow == null ? false : selectNewTagsWindow.ShowDialog();
		}

		/// <summary>
		/// Yields the chosen data only when it is an HtmlRetrieve, and null for any other value.
		/// </summary>
		public object SelectedItem
		{
            get
            {
                if (contentProvider.Data != null && contentProvider.Data is HtmlRetrieve)
                    return contentProvider.Data as HtmlRetrieve;
                return null;
            }
		}
	}
}
