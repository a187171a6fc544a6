/*
 * Shows a modal picklist of application fonts and reports the chosen font's Isn. The constructor
 * creates a presenter over the font table's selection manager, applies the caller's filter and
 * preselects a row by display index. It wraps that presenter in editable and selection content
 * providers inside a borderless window owned by the main window. A FontSampleViewModel serves as
 * the description pane.
 */
using System;
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Project;
using System.Reflection;
using System.Windows;
using TorriMex.Studio.Environment;

namespace TorriMex.Studio.Forms.Dialog.Font
{
    class SelectFontDialog: ISelectionDialog
    {
        DialogWindow fontItemSelectionWindow;
        IDialogContentProvider dialogContentProvider;
        FontsDialogPresenter fontsDialogPresenter;
        IServiceProvider provider;

        public SelectFontDialog(int selectedFontItemDisplayIndex, IFilterFactory filterFactory, IServiceProvider provider)
        {
            // The provider is assigned before InitDialogWindow, which needs it to build the
            // editable content provider.
            this.provider = provider;
            InitDialogWindow(selectedFontItemDisplayIndex, filterFactory);
        }

        private void InitDialogWindow(int selectedFontItemDisplayIndex, IFilterFactory filterFactory)
        {
            fontsDialogPresenter = CreatePresenter(selectedFontItemDisplayIndex, filterFactory);
            dialogContentProvider = CreateContentProvider(fontsDialogPresenter, true);

            // The window is created here but is shown only by ShowDialog.
            fontItemSelectionWindow = new DialogWindow(dialogContentProvider, ProjectManager.VsMainWindow, true, WindowStyle.None);
        }

        public virtual IDialogContentProvider CreateContentProvider(PresenterBase pesenterBase, bool addCreateButton)
        {
            return new EditableDialogContentProvider(new SelectionDialogContentProvider((INotifyNewSelection)pesenterBase) { Title = Properties.Resources.ApplicationFontsPickListTitle_s }, addCreateButton, provider);
        }

        public FontsDialogPresenter CreatePresenter(int selectedFontItemDisplayIndex, IFilterFactory filterFactory)
        {
            //Create a presenter
            FontsDialogPresenter presenter = new FontsDialogPresenter(null, 0);

            // The list reads from the application font table's selection manager, and the caller's
            // filter then narrows what it shows.
            MultipleElementManagerViewModel elementsViewModel = new MultipleElementManagerViewModel(ApplicationFontTable.Instance.FontSelectionManager);
            //Apply the filter
            elementsViewModel.SetFilter(filterFactory.CreateFilter());

            //Connect the presenter to the vm
            presenter.DataContext = new PickListViewModel(elementsViewModel, new FontSampleViewModel());

            // Rows are assumed to be HierarchyItemView; the one whose DisplayIndex matches starts
            // out selected.
            presenter.PickListPresenter.SelectItem
                 (x => ((HierarchyItemView)x).DisplayIndex == selectedFontItemDisplayIndex);
            return presenter;
        }
        public bool? ShowDialog()
        {
            return fontItemSelectionWindow.ShowDialog();
        }

        public object SelectedItem
        {
            // Returns the current row's Isn as a boxed long, so callers get an identifier rather
            // than the FontItem.
            get { return (long)((FontItem)fontsDialogPresenter.PickListPresenter.MultipleElementManagerViewModel.CurrentDataItem).Isn; }
        }       

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); 
    }
}
