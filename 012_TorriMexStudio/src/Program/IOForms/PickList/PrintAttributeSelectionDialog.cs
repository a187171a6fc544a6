/*
 * Builds and shows a modal pick list of print attributes and returns the chosen attribute's Isn.
 * The constructor creates a read-only presenter over the shared print attribute selection manager,
 * filtered by the given factory's filter. It wraps the presenter in a selection content provider
 * and opens a DialogWindow owned by the studio main window. After ShowDialog, SelectedItem reads
 * the content provider's Data.
 */
using System;
using TorriMex.Studio.Property.PropertiesPresenters;
using TorriMex.Studio.Environment;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms.Dialog.Filters;
using log4net;
using System.Reflection;
using Resources = TorriMex.Studio.Properties.Resources;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program.IOForms.PickList
{
	class PrintAttributeSelectionDialog : ISelectionDialog
	{
		#region Private fields
		private DialogWindow selectionWindow;
		private IDialogContentProvider contentProvider;
		private PickListWithDescription pickListPresenter;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Private fields

        /// <summary>
        /// Constructor
        /// </summary>
        public PrintAttributeSelectionDialog(int selectedPrintAttributeItemDisplayIndex, IFilterFactory filterFactory)
	    {
			InitDialogWindow(selectedPrintAttributeItemDisplayIndex, filterFactory);
	    }
		
		private void InitDialogWindow(int selectedPrintAttributeItemDisplayIndex, IFilterFactory filterFactory)
		{
			// Order matters: the presenter is built first, the provider wraps it, and the window
			// needs the provider.
			pickListPresenter = CreatePresenter(selectedPrintAttributeItemDisplayIndex, filterFactory);
			contentProvider = CreateContentProvider(pickListPresenter);

			selectionWindow = new DialogWindow(contentProvider, new IntPtr(Project.ProjectManager.VsMainWindow), true);
		}

		public PickListWithDescription CreatePresenter(int selectedPrintAttributeItemDisplayIndex, IFilterFactory filterFactory)
		{
			// Editing is off and columns are read-only. The initial selection is the row whose
			// DisplayIndex equals the given index. Every row must be a HierarchyItemView, or the
			// predicate's cast throws.
			PickListWithDescription presenter = new PickListWithDescription(new ReadOnlyColumnBuilder(), false, x => ((TorriMex.Common.ViewModel.HierarchyItemView)x).DisplayIndex == selectedPrintAttributeItemDisplayIndex);
            // Each call builds a new view model over the single shared selection manager.
            MultipleElementManagerViewModel printAttributeSelectionManagerViewModel = new MultipleElementManagerViewModel(TorriMex.Studio.Environment.PrintAttributeCollection.Instance.PrintAttributeSelectionManager);
            // The filter is set on the view model before it becomes the presenter's DataContext.
            printAttributeSelectionManagerViewModel.SetFilter(filterFactory.CreateFilter());
			presenter.DataContext = new PickListViewModel(printAttributeSelectionManagerViewModel, new DescriptionViewModel());

			return presenter;
		}
		
		public IDialogContentProvider CreateContentProvider(PresenterBase pesenterBase)
		{
			// The presenter must implement INotifyNewSelection, or this cast throws.
			return new SelectionDialogContentProvider((INotifyNewSelection)pesenterBase) { Title = Resources.PrintAttributes_s };
		}

		#region ISelectionDialog Members

		public bool? ShowDialog()
		{
			return selectionWindow.ShowDialog();
		}
		public object SelectedItem
		{
			get
			{
				// Data stays null when nothing was chosen, and in that case null is returned.
				if (contentProvider.Data == null)
				{
					return null;
				}

				// Data must be a PrintAttributeItem; its Isn is returned boxed as a long.
				return (long)((PrintAttributeItem)contentProvider.Data).Isn;
			}
		}
        #endregion ISelectionDialog Members

    }
}
