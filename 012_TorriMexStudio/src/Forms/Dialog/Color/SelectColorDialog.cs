/*
 * Shows a modal picklist of application colors and reports the chosen color's Isn. The constructor
 * builds everything at once. It creates a ColorsDialogPresenter bound to a view model over the
 * color table's selection manager and narrowed by the supplied filter. It wraps that presenter in
 * a selection content provider inside an editable one, and hosts the result in a borderless
 * DialogWindow owned by the main window. ShowDialog then only shows that window, and SelectedItem
 * reads whichever row is current afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Environment;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Project;
using System.Reflection;

namespace TorriMex.Studio.Forms.Dialog.Color
{
    class SelectColorDialog: ISelectionDialog
    {
        /// <summary>
        /// Gives a row the ColorSelectionDialogRowStyle resource when that resource can be reached
        /// from the row container; otherwise it falls back to the default style.
        /// </summary>
        internal class ColorSelectionDialogRowStyleSelector : StyleSelector
        {
            public override Style SelectStyle(object item, DependencyObject container)
            {
                Style newRowStyle = null;
                // The container must be a FrameworkElement. TryFindResource returns null rather
                // than throwing when the key is absent, which is what leads to the fallback below.
                newRowStyle = (Style)((FrameworkElement)container).TryFindResource("ColorSelectionDialogRowStyle");

                if (newRowStyle != null)
                    return newRowStyle;

                return base.SelectStyle(item, container);
            }
        }

        DialogWindow colorItemSelectionWindow;
        IDialogContentProvider dialogContentProvider;
        ColorsDialogPresenter colorsDialogPresenter;
        IServiceProvider provider;

        public SelectColorDialog(int selectedColorItemDisplayIndex, IFilterFactory filterFactory, IServiceProvider provider)
        {
            // The provider is stored before InitDialogWindow runs, because CreateContentProvider
            // passes it to the editable content provider.
            this.provider = provider;
            InitDialogWindow(selectedColorItemDisplayIndex, filterFactory);
        }

        private void InitDialogWindow(int selectedColorDisplayIndex, IFilterFactory filterFactory)
        {
            colorsDialogPresenter = CreatePresenter(selectedColorDisplayIndex, filterFactory);
            dialogContentProvider = CreateContentProvider(colorsDialogPresenter, true);

            colorItemSelectionWindow = new DialogWindow(dialogContentProvider, ProjectManager.VsMainWindow, true, WindowStyle.None);
        }

        public virtual IDialogContentProvider CreateContentProvider(PresenterBase pesenterBase, bool addCreateButton)
        {
            return new EditableDialogContentProvider(new SelectionDialogContentProvider((INotifyNewSelection)pesenterBase) { Title = Properties.Resources.ApplicationColorsPickListTitle_s }, addCreateButton, provider);
        }

        public ColorsDialogPresenter CreatePresenter(int selectedColorItemDisplayIndex, IFilterFactory filterFactory)
        {
            //Create a presenter
            ColorsDialogPresenter presenter = new ColorsDialogPresenter(null, 0);

            MultipleElementManagerViewModel elementsViewModel = new MultipleElementManagerViewModel(ApplicationColorTable.Instance.ColorSelectionManager);
            //Apply the filter
            elementsViewModel.SetFilter(filterFactory.CreateFilter());

            //Connect the presenter to the vm
            presenter.DataContext = new PickListViewModel(elementsViewModel,
                    new PickListWithDescription.DescriptionViewModel());

            // Preselects the row whose DisplayIndex equals the index given to the constructor;
            // every row is assumed to be a HierarchyItemView.
            presenter.PickListPresenter.SelectItem
                 (x => ((HierarchyItemView)x).DisplayIndex == selectedColorItemDisplayIndex);
            return presenter;
        }

        public bool? ShowDialog()
        {
            return colorItemSelectionWindow.ShowDialog();
        }

        public object SelectedItem
        {
            // Returns the Isn of the current data item boxed as a long, not the ColorItem itself.
            get { return (long)((ColorItem)colorsDialogPresenter.PickListPresenter.MultipleElementManagerViewModel.CurrentDataItem).Isn; }
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
