/*
 * Builds and shows a pick list of template tags for a form and returns the chosen tag's name. The
 * constructor creates the tag manager and its view model, and builds the window only when the
 * manager reports that a dialog should be shown; otherwise ShowDialog returns false without
 * showing anything and SelectedItem stays null. After ShowDialog, SelectedItem reads the content
 * provider's data and returns the tag's Name.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Program.Forms;
using System.Windows;

namespace TorriMex.Studio.Program
{
    class SelectNewTemplateTagDialog : ISelectionDialog
    {
        private DialogWindow selectNewTagsWindow;
        private SelectionDialogContentProvider contentProvider;
        public DataElement.MultipleElementManagerViewModel templateTagMultipleElementViewModel;

        public SelectNewTemplateTagDialog (Task task, int parentFormIsn, IFilterFactory filterFactory)
        {
            InitDialogWindow(task, parentFormIsn, filterFactory);
        }

        private void InitDialogWindow(Task task, int parentFormIsn, IFilterFactory filterFactory)
        {
            TemplateTagMultipleElementManager templateTagMEM = new TemplateTagMultipleElementManager(task, parentFormIsn);
            templateTagMultipleElementViewModel = new DataElement.MultipleElementManagerViewModel(templateTagMEM);
            // When ShouldShowDialog is false the view model still exists, but no filter,
            // presenter, content provider or window is created.
            if (templateTagMEM.ShouldShowDialog)
            {
                // Read-only columns showing each tag's Name and RepeatIndex.
                IColumnBuilder builder = new ReadOnlyColumnBuilder("Name", "RepeatIndex");
                PickListPresenter presenter = new PickListPresenter(builder, false, HelpWindowId.None);
                templateTagMultipleElementViewModel.SetFilter(filterFactory.CreateFilter());
                presenter.DataContext = templateTagMultipleElementViewModel;
                contentProvider = new SelectionDialogContentProvider(presenter)
                {
                    Title = Properties.Resources.VariableTagNames_s
                };
                // The dialog is owned by the studio main window, with no system window
                // chrome.
                selectNewTagsWindow = new DialogWindow(contentProvider, Project.ProjectManager.VsMainWindow, windowStyle: WindowStyle.None);
            }
        }

        public bool? ShowDialog()
        {
            if (selectNewTagsWindow != null)
            {
                return selectNewTagsWindow.ShowDialog();
            }
            else
            {
                return false;
            }
        }

        public object SelectedItem
        {
            get
            {
                // Returns null when nothing is selected or the data is not a TemplateTag.
                if (contentProvider != null && contentProvider.Data as TemplateTag != null)
                {
                    return ((TemplateTag)contentProvider.Data).Name;
                }

                return null;
            }
        }
    }
}
