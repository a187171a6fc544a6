using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Program.Logic
{

	/// <summary>
	/// Service picker. It takes and returns a service by name, while the presenter works by Isn.
	/// </summary>
	class SelectServiceDialog : ISelectionDialog
	{
		#region Data members

		private LogicCallOperation logicOperation;
		private SelectionDialogContentProvider contentProvider;
		private DialogWindow serviceDialogWindow;

		private PickListWithDescription serviceDialogPresenter;

		#endregion
		#region Constructor


		public SelectServiceDialog(object selectedItem, object extraData, System.Predicate<object> filter)
		{
			// Stays 0 when selectedItem is not a string or matches no service name. The first
			// match by name wins.
			int selectedService = 0;

			foreach (ServiceItem serviceItem in ServicesCollection.Instance.ServiceItemCollection)
			{
				if (selectedItem is string && serviceItem.Name == (string)selectedItem)
				{
					selectedService = serviceItem.Isn;
					break;
				}
			}
			// extraData must be a LogicCallOperation, or the cast throws.
			logicOperation = (LogicCallOperation)extraData;

			InitDialogWindow(selectedService, logicOperation, filter);
		}

		private void InitDialogWindow(int selectedService, LogicCallOperation logicOper, System.Predicate<object> filter)
		{
			serviceDialogPresenter = PicklistPresenterFactory.CreateServicesPresenter(selectedService,
				new Studio.Forms.Dialog.Filters.TextSearchFilterFactory(), filter);

			contentProvider = new SelectionDialogContentProvider(serviceDialogPresenter);
			contentProvider.Title = Resources.SelectService_s;
			contentProvider.PreferredSize = new Size(200, 100);

			serviceDialogWindow = new DialogWindow(contentProvider, (System.IntPtr)ProjectManager.VsMainWindow, true);
		}


		#endregion

		public object SelectedItem
		{
			get
			{
				// Returns the name of the current row, matching the name-based selectedItem taken
				// by the constructor.
				return ((ServiceItem)((Studio.Forms.Dialog.PickListWithDescription.PickListViewModel)serviceDialogPresenter.DataContext).MultipleElementManagerViewModel.CurrentDataItem).Name;
			}
		}
		public bool? ShowDialog()
		{
			return serviceDialogWindow.ShowDialog();
		}
	}
}
