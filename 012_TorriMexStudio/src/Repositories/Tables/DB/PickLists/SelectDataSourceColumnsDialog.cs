/*
 * Shows a modal pick list of a data source's columns, listing Name, Attr and Picture, and returns
 * the picked column as a display index. Each constructor that takes arguments resolves a
 * DataSourceDBH and calls InitDialogWindow. That call must come before ShowDialog or SelectedItem,
 * because it creates the window, the content provider and the selection manager they read. The
 * parameterless constructor leaves the call to a subclass, which is why InitDialogWindow and
 * contentProvider are protected.
 */
using System;
using TorriMex.Common.Controls.DataGrid.ColumnTypes;
using TorriMex.Common.Forms;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Forms.Dialog.Filters;
using TorriMex.Studio.Forms.Dialog.PickListWithDescription;
using TorriMex.Studio.Program;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Repositories.Tables.DB.PickLists
{
    internal class SelectDataSourceColumnsDialog : ISelectionDialog
    {
        private DialogWindow columnSelectionWindow;
        protected SelectionDialogContentProvider contentProvider;
        private DbColumnsSelectionManager dbColumnsSelectionManager;

        public SelectDataSourceColumnsDialog(int? selectedColumnDisplayIndex, object extraData, Predicate<object> filter)
        {
            // extraData must be the ComplexIsn of a data source definition; its Dbh supplies the
            // columns.
            DataSourceDBH dbh = (DataSourceDBH)((DataSourceDefinition)new ComponentElementReference((ComplexIsn)extraData).ReferencedElement).Dbh;
            // A null index falls back to 0, so the row whose DisplayIndex is 0 is preselected.
            InitDialogWindow(selectedColumnDisplayIndex.HasValue ? selectedColumnDisplayIndex.Value : 0, dbh, filter);
        }

        public SelectDataSourceColumnsDialog(int? selectedColumnDisplayIndex, DataSourceDBH dbh, Predicate<object> filter)
        {
            InitDialogWindow(selectedColumnDisplayIndex.HasValue ? selectedColumnDisplayIndex.Value : 0, dbh, filter);
        }

        public SelectDataSourceColumnsDialog()
        {
        }

        protected void InitDialogWindow(int selectedColumnDisplayIndex, DataSourceDBH dbh, Predicate<object> canSelectItem)
        {
            ReadOnlyColumnBuilder sourceColumnBuilder = new ReadOnlyColumnBuilder(new string[] { "Name",
                                                                                  "Attr",
                                                                                  "Picture" });

            dbColumnsSelectionManager = new DbColumnsSelectionManager(dbh);

            PickListWithDescription pickList = new PickListWithDescription(sourceColumnBuilder, false, item => ((HierarchyItemView)item).DisplayIndex == selectedColumnDisplayIndex, HelpWindowId.None, null);

            // The same canSelectItem predicate goes to the hierarchy builder here and to the
            // presenter's pick callback below, so both apply it.
            MultipleElementManagerViewModel pickListManagerViewModel = new MultipleElementManagerViewModel(dbColumnsSelectionManager, new ValidatableHierarchyBuilder(dbColumnsSelectionManager, null) { CanSelectItem = canSelectItem });
            pickListManagerViewModel.SetFilter(new NameFilter(null));

            pickList.DataContext = new PickListViewModel(pickListManagerViewModel, new CommentViewModel());
            ((PickListPresenter)pickList.PickListPresenter).CanPickItemCallback = canSelectItem;

            contentProvider = new SelectionDialogContentProvider(pickList);
            // The title reads dbh.Element.Name, so dbh must not be null here.
            contentProvider.Title = string.Format(Resources.SelectDatasourceColumnsDialogTitle_s, dbh.Element.Name);

            ((PickListPresenter)pickList.PickListPresenter).RowStyleSelector = new RepositoryRowStyleSelector();

            columnSelectionWindow = new DialogWindow(contentProvider, ProjectManager.VsMainWindow, true, System.Windows.WindowStyle.None);
        }

        public bool? ShowDialog()
        {
            return columnSelectionWindow.ShowDialog();
        }

        public virtual object SelectedItem
        {
            get
            {
                if (contentProvider.Data == null)
                {
                    return null;
                }

                var selectedFld = (Fld)contentProvider.Data;
                // Maps the picked field's Isn back to its display index through the manager's
                // element collection. When nothing is picked, the property returns null.
                return dbColumnsSelectionManager.DataElementCollection.Isn2DisplayIdx(selectedFld.Isn);
            }
        }
    }
}
