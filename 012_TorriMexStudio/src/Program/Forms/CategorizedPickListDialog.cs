/*
 * Wraps a categorized pick list in a modal dialog that answers to ISelectionDialog. The
 * constructor unpacks loosely typed arguments into an int selection and a task type, then
 * InitDialogWindow builds a view model through the factory, puts a presenter over it and hosts
 * that in a content provider inside a DialogWindow owned by the main window. After ShowDialog,
 * SelectedItem reads the chosen value back from the content provider's Data, so the content
 * provider is kept as a field.
 */
using log4net;
using TorriMex.Studio.Forms;
using com.torrimex.util;
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Studio.Project;
using TorriMex.Common.Utils;
using log4net.Core;

namespace TorriMex.Studio.Program.Forms
{
	public class CategorizedPickListDialog : ISelectionDialog
	{
		private SelectionDialogContentProvider contentProvider;
        private DialogWindow categorizedPickListDialog;

		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public CategorizedPickListDialog(object initSelectedItem, object extraData, ZoomType zoomType)
        {
			// A null initial selection falls back to index 0.
			int initSelectedItemInt = 0;
			if (initSelectedItem != null)
			{
				// Unboxing requires a boxed int, so any other type throws InvalidCastException
				// here.
				initSelectedItemInt = (int)initSelectedItem;
			}

			// Online is the task type used when no Task is passed as extraData.
			TaskFlow taskType = TaskFlow.Online;
			if (extraData != null)
			{
				// extraData must be a Task whenever it is non-null, or the cast throws.
				taskType = ((Task)extraData).TaskHeader.TaskType;
			}

			InitDialogWindow(initSelectedItemInt, zoomType, taskType);
        }

		private void InitDialogWindow(
			int currentSelectedItem,
			ZoomType zoomType,
			TaskFlow taskType)
        {
			log.DebugFormat("Displaying CategorizedPickListDialog: currentSelectedItem=[{0}] zoomType=[{1}] taskType=[{2}]", currentSelectedItem, zoomType, taskType);
			log.LogStackTrace(Level.Finest, 10);

			/* calculates required info for calculated pick list: */
			CategorizedPickListViewModelBase viewModel = CategorizedPickListViewModelFactory.CreateCategorizedPickListViewModel(zoomType, currentSelectedItem, taskType);
			/* presenter acts as the intermidiate between the viewmodel (the controller) and the view: */

			CategorizedPickListPresenter presenter = new CategorizedPickListPresenter(viewModel);

			contentProvider = new SelectionDialogContentProvider(presenter);
			contentProvider.Title = viewModel.Title; // set dialog title
        	categorizedPickListDialog = new DialogWindow(
            	contentProvider,
                ProjectManager.VsMainWindow,
                true,
                WindowStyle.None);
		}

        public bool? ShowDialog()
        {

            bool? result = categorizedPickListDialog.ShowDialog();
            return result;
        }

        public object SelectedItem
        {
            // Data is expected to hold an ItemInfo once a choice has been made, and only its Value
            // is handed back.
            get { return ((ItemInfo)contentProvider.Data).Value; }
        }
    }
}
