/*
 * Shows a modal pick list of the keys of the data source that a parent ComplexIsn refers to. It
 * converts between display indexes and key Isns through ComponentElementReference. The constructor
 * turns the incoming display index into a key reference whose Isn picks the preselected row, and
 * SelectedItem turns the picked key back into a display index under the same parent. CanSelectItem
 * and dbh are set before InitDialogWindow, because GetViewModel, GetDialogTitle and the presenter
 * callback read them.
 */
using System;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Utils;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property;
using TorriMex.Studio.DataElement;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Validation;
using TorriMex.Common.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Repositories.Tables.DB.PickLists
{
    internal class SelectDataSourceKeysDialog : ISelectionDialog
    {
        private DialogWindow selectionWindow;
        private SelectionDialogContentProvider contentProvider;
        /// <summary>
        /// The parent ComplexIsn from extradata, kept so that SelectedItem resolves the returned
        /// index under the same data source.
        /// </summary>
        private ComplexIsn parent;
        private Predicate<object> CanSelectItem { get; set; }
        private DataSourceDBH dbh;

        public SelectDataSourceKeysDialog(object selectedValue, object extradata, Predicate<object> filter, IFilterFactory filterFactory)
        {
            this.parent = (ComplexIsn)extradata;
            ComponentElementReference parentReference = new ComponentElementReference(parent);

            // dbh is null when the parent references no element.
            dbh = parentReference.HasReferencedElement ? (DataSourceDBH)((DataSourceDefinition)parentReference.ReferencedElement).Dbh : null;

            ComponentElementReference reference = new ComponentElementReference(MagicObjects.Key);
            reference.ReferencedElementKey.Parent = parent;
            // selectedValue must be a boxed int, because unboxing null or another type throws.
            reference.DisplayIndex = (int)selectedValue;

            CanSelectItem = filter;
            InitDialogWindow(reference.ReferencedElementKey, filterFactory);
        }

        private void InitDialogWindow(ComplexIsn selectedKey, IFilterFactory filterFactory)
        {
            ReadOnlyColumnBuilder sourceColumnBuilder = new ReadOnlyColumnBuilder(new string[] { "KeyDescription" });
            // The lambda reads selectedKey.Isn each time a row is tested, and preselects the row
            // whose element Isn matches it.
            PickListWithDescription pickList = new PickListWithDescription(sourceColumnBuilder, false,
                                                                        item => ((ITableElement)((HierarchyItemView)item).Data).Isn == selectedKey.Isn,
                                                                        HelpWindowId.None, null);

            MultipleElementManagerViewModel sourceKeysViewModel = GetViewModel();
            // The filter comes from the caller's factory.
            sourceKeysViewModel.SetFilter(filterFactory.CreateFilter());

            pickList.DataContext = new PickListViewModel(sourceKeysViewModel, new CommentViewModel());
            ((PickListPresenter)pickList.PickListPresenter).CanPickItemCallback = CanSelectItem;

            contentProvider = new SelectionDialogContentProvider(pickList);
            contentProvider.Title = GetDialogTitle();

            selectionWindow = new DialogWindow(contentProvider, ProjectManager.VsMainWindow, true, System.Windows.WindowStyle.None);
        }

        public MultipleElementManagerViewModel GetViewModel()
        {
            // The same builder serves both as the element manager and as the hierarchy builder's
            // source, and CanSelectItem limits which keys can be selected.
            DatasourcekeysBuilder sourceKeysBuilder = new DatasourcekeysBuilder(dbh);
            return new MultipleElementManagerViewModel(sourceKeysBuilder, new ValidatableHierarchyBuilder(sourceKeysBuilder, null) { CanSelectItem = CanSelectItem });
        }

        public string GetDialogTitle()
        {
            return string.Format(Resources.SelectDatasourceKeyPickListTitle_s, dbh.Element.Name);
        }

        public bool? ShowDialog()
        {
            return selectionWindow.ShowDialog();
        }

        public object SelectedItem
        {
            get
            {
                if (contentProvider.Data == null)
                {
                    return null;
                }

                var selectedKey = (KeySelectionColumns)contentProvider.Data;
                ComplexIsn isnParent = parent;
                // A new key reference is built on each read from the stored parent and the picked
                // key's Isn. Its DisplayIndex is the value returned, matching the kind of index
                // the constructor takes.
                ComponentElementReference keyReference = new ComponentElementReference(MagicObjects.Key);
                keyReference.ReferencedElementKey.Parent = isnParent;
                keyReference.ReferencedElementKey.Isn = selectedKey.Isn;
                return keyReference.DisplayIndex;
            }
        }
    }
}
