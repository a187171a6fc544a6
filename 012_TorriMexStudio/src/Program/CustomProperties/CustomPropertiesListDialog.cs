using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Program.Forms;
using System.Windows;

namespace TorriMex.Studio.Program.CustomProperties
{
	/// <summary>
	/// Modal OK/Cancel dialog that edits a copy of a form's custom properties.
	/// </summary>
	public class CustomPropertiesListDialog : ISelectionDialog
	{
		DialogWindow CustomPropertiesListWindow;
		private PresenterBase presenter;
		private CustomPropertiesListDialogData dialogData;

		public CustomPropertiesListDialog(CustomPropertiesListDialogData dialogData)
		{
			InitWindow(dialogData);
			this.dialogData = dialogData;
		}
		
		private void InitWindow(CustomPropertiesListDialogData dialogData)
		{
			presenter = new CustomPropertiesListPresenter(dialogData.CustomPropertiesList, dialogData.CurrentTask);
			IDialogContentProvider contentProvider = new OKCancelContentProvider(null)
			{
				ContentPresenter = presenter,
				Title = string.Format("{0} {1}", Properties.Resources.CrfStrCustomProperties_s, dialogData.ObjectName != null ? dialogData.ObjectName : string.Empty),
				PreferredSize = new System.Windows.Size(presenter.Width, presenter.Height)
			};
			// On commit, the manager's Isn counter is written back to the task, so properties
			// added later continue numbering from it.
			contentProvider = new TransientTaskElementManagerContentProvider(dialogData.CustomPropertiesList.Task,
				dialogData.CustomPropertiesList, contentProvider)
			{
				CommitChangesCallback = ((t, em) => 
				{
					dialogData.CustomPropertiesList.Task.TskrData.IsnCustomProperties = dialogData.CustomPropertiesList.lastCustomPropertiesIsn;
				})};
			CustomPropertiesListWindow = new DialogWindow(contentProvider, (System.IntPtr)ProjectManager.VsMainWindow, true, WindowStyle.None);
		    CustomPropertiesListWindow.MinHeight = 150;
		    CustomPropertiesListWindow.MinWidth = 450;
		}

		public static bool CustomerPropertiesListDialogOpened { get; set; }

		/// <summary>
		/// The static flag is true only while the modal window is showing, so other code can check
		/// it.
		/// </summary>
		bool? ISelectionDialog.ShowDialog()
		{
			CustomerPropertiesListDialogOpened = true;
			bool? result = CustomPropertiesListWindow.ShowDialog();
			CustomerPropertiesListDialogOpened = false;
			return result;
		}

		/// <summary>
		/// Each read builds a new list holding the same CustomProperty objects the grid now shows,
		/// with added rows included and deleted rows left out. These objects are not cloned again.
		/// </summary>
		public object SelectedItem
		{
			get
			{
				CustomPropertiesList selectedItem = new CustomPropertiesList((dialogData).CurrentTask);
				foreach (CustomProperty custProp in dialogData.CustomPropertiesList.DataElementCollection.Items)
				{
					selectedItem.Add(custProp);
				}
				return selectedItem;
			}
		}
	}
}
