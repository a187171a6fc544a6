/*
 * Lists the data source definitions of a component and keeps the DLL and listeners in step with
 * the current row. When the current row changes, it tells the DLL, loads that row's DBH details,
 * and raises CurrentItemChanged so a details section can follow. It also supplies extra data for
 * file and database zooms. HandleGetDefinition either reloads an XML source's definition or asks
 * the repository for a SQL table's definition before the caller shows a wizard.
 */
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using com.torrimex.util;

namespace TorriMex.Studio.Repositories.Tables
{
    public class DataHeaderPresenter : RepositoryPresenter
    {
        public DataHeaderPresenter(ComponentBase componentBase)
        {
            // RegisterEventHandlers subscribes to the view model and its manager, so it runs after
            // the view model is created.
            this.DataContext = new RepositoryViewModelFactory(componentBase.DataRepository).CreateViewModel();
            RegisterEventHandlers();
        }

        #region Events
        private void RegisterEventHandlers()
        {
            this.MultipleElementManagerViewModel.CurrentChanged += new EventHandler(multipleElementManagerViewModel_CurrentChanged);
            MultipleElementManagerViewModel.MultipleElementManager.PropertyChanged += DataSourceDefinition_PropertyChanged;
        }

        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            // A new delegate over the same method and target compares equal to the one added, so
            // it removes the original subscription.
            this.MultipleElementManagerViewModel.CurrentChanged -= new EventHandler(multipleElementManagerViewModel_CurrentChanged);
            MultipleElementManagerViewModel.MultipleElementManager.PropertyChanged -= DataSourceDefinition_PropertyChanged;
        }

        private void DataSourceDefinition_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Name change is forwarded as a presenter data change; other property changes
            // are ignored.
            switch (e.PropertyName)
            {
                case "Name":
                    OnPresenterDataChanged(MultipleElementManager.GetDataChangeEventArgs(e.PropertyName));
                    break;
            }
        }

        /// <summary>
        /// When the grid reports no selection but a definition is current, the current row alone is
        /// returned. Example: with nothing highlighted and row "Customers" current, callers get a
        /// one-element list holding "Customers".
        /// </summary>
        public override IList SelectedItems
        {
            get
            {
                DataSourceDefinition currentDataSourceDefinition = this.MultipleElementManagerViewModel.CurrentTableElement as DataSourceDefinition;
                if (base.SelectedItems.Count == 0 && currentDataSourceDefinition != null)
                {
                    List<object> list = new List<object>();
                    list.Add(currentDataSourceDefinition);
                    return list;
                }
                else
                {
                    return base.SelectedItems;
                }
            }
        }

        /// <summary>
        /// The DBH is null when no definition is current. The flag is true only when a definition
        /// is current, so the details section may take focus.
        /// </summary>
        public delegate void DataHeaderCurrentItemDelegate(DataSourceDBH dbh, bool canFocusDetailsSection);
        public event DataHeaderCurrentItemDelegate CurrentItemChanged;
        private void multipleElementManagerViewModel_CurrentChanged(object sender, EventArgs e)
        {
            object newDataSourceDBH = null;
            DataSourceDefinition currentDataSourceDefinition = ((MultipleElementManagerViewModel)sender).CurrentTableElement as DataSourceDefinition;
            if (currentDataSourceDefinition != null)
            {
                // The DLL is told of the new current row, by the manager handle and the
                // definition's isn, before its details are fetched.
                StudioDllWrapper.Instance.OnDbhSelectionChanged(this.MultipleElementManagerViewModel.MultipleElementManager.Handle, currentDataSourceDefinition.Isn);
                newDataSourceDBH = ((DataRepository)this.MultipleElementManager).GetItemDetails(currentDataSourceDefinition);
            }
            OnCurrentItemChanged(newDataSourceDBH as DataSourceDBH, (currentDataSourceDefinition != null));

            // first wpf update is not raised to presenter because there is no selectedItems
            if (base.SelectedItems.Count == 0 && currentDataSourceDefinition != null)
            {
                // Passes this.SelectedItems, which here yields the one-element list holding the
                // current definition.
                OnSelectionChanged(this.SelectedItems);
            }
        }

        protected void OnCurrentItemChanged(DataSourceDBH dbh, bool canFocusDetailsSection)
        {
            if (CurrentItemChanged != null)
            {
                CurrentItemChanged(dbh, canFocusDetailsSection);
            }
        }
        #endregion Events

        /// <summary>
        /// Accepts either a definition or a hierarchy row wrapping one. It returns null for null
        /// input, other types, or a wrapper whose Data is not a definition.
        /// </summary>
        private DataSourceDefinition GetDataSourceItem(object dataItem)
        {
            DataSourceDefinition dataSourceDefinition = null;

            if (dataItem != null)
            {
                if (dataItem is HierarchyItemView)
                {
                    HierarchyItemView itemView = (HierarchyItemView)dataItem;
                    if (itemView.Data is DataSourceDefinition)
                        dataSourceDefinition = (DataSourceDefinition)itemView.Data;
                }
                else if (dataItem is DataSourceDefinition)
                {
                    dataSourceDefinition = dataItem as DataSourceDefinition;
                }
            }

            return dataSourceDefinition;
        }

        #region focus handling
        /// <summary>
        /// Activation fails when the base refuses or when the current definition has no DBH loaded.
        /// Otherwise it copies the DBH's size into the definition. With no current definition it
        /// succeeds unchanged.
        /// </summary>
        public override bool Activate()
        {
            if (!base.Activate())
                return false;

            DataSourceDefinition dataSourceDefinition = this.MultipleElementManagerViewModel.CurrentTableElement as DataSourceDefinition;
            if (dataSourceDefinition != null)
            {
                if (dataSourceDefinition.Dbh == null)
                    return false;

                dataSourceDefinition.Size = dataSourceDefinition.Dbh.DataSourceSize;
            }
            return true;
        }

        #endregion focus handling

        #region Zoom Handling

        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            DataSourceDefinition dataSourceDefinition = GetDataSourceItem(this.MultipleElementManagerViewModel.CurrentItem);

            if (zoomType == ZoomType.SelectOpenFile)
            {
                // The title is chosen in order: XML first, then Btrieve, then Memory. Any other
                // driver leaves it null.
                string title = null;
                if (dataSourceDefinition.IsXmlSource == true)
                    title = Properties.Resources.XmlFiles_s;
                else if (dataSourceDefinition.db == DriverDB.BTRIEVE)
                    title = Properties.Resources.BtrieveFiles_s;
                else if (dataSourceDefinition.db == DriverDB.MEMORY)
                    title = Properties.Resources.MemoryFiles_s;
                return new FileDialogData(title, Properties.Resources.IconFileOpen_s, true, true);
            }
            else if (zoomType == ZoomType.SelectDatabase)
            {
                // A database zoom gets its filter from the data repository for the current
                // definition.
                return ((DataRepository)this.MultipleElementManagerViewModel.MultipleElementManager).GetDatabaseFilter(dataSourceDefinition);
            }

            return base.GetZoomExtraData(zoomType);
        }


        /// <summary>
        /// After a database is chosen, the selection is raised again and the details are refetched,
        /// so the details section reflects the new database. Other zooms use the base handling.
        /// </summary>
        protected override void AfterZoom(FrameworkElement control, ZoomType zoomType)
        {
            if (zoomType != ZoomType.SelectDatabase)
            {
                base.AfterZoom(control, zoomType);
            }
            else
            {
                DataSourceDefinition dataSourceDefinition = GetDataSourceItem(this.MultipleElementManagerViewModel.CurrentItem);
                OnSelectionChanged(this.SelectedItems);
                object obj = null;
                obj = ((DataRepository)this.MultipleElementManager).GetItemDetails(dataSourceDefinition);
                OnCurrentItemChanged(obj as DataSourceDBH, (dataSourceDefinition != null));
            }
        }

        /// <summary>
        /// The ref values act as in/out parameters. currentDbh takes the definition's isn and
        /// currentDatabase its database name, even when that name matches no environment database.
        /// shouldShowWizard is set to false only on the XML-with-fields path or the SQL-table path.
        /// With no current definition, none of the values change.
        /// </summary>
        public void HandleGetDefinition(ref bool shouldShowWizard, ref int currentDbh, ref string currentDatabase)
        {
            DataSourceDefinition dataSourceDefinition = GetDataSourceItem(this.MultipleElementManagerViewModel.CurrentItem);
            if (dataSourceDefinition != null)
            {
                currentDbh = dataSourceDefinition.Isn;
                EnvironmentDatabase environmentDatabase = StudioEnvironment.EnvironmentDatabaseCollection.EnvironmentDatabaseByName(dataSourceDefinition.Database);
                if (environmentDatabase != null)
                {
                    // The field manager info is indexed by the environment database's DBMS type.
                    FMInfo targetSourceFMInfo = (FMInfo)ProjectManager.Instance.FMInfoManager.FMInfoCollection[(int)(environmentDatabase.DbmsType)];

                    if (environmentDatabase.DataType == DatabaseDataType.XML)
                    {
                        // The DBH is reached through a component element reference built from the
                        // File object type, the definition's isn and its component's global isn.
                        var dataSourceDBH = ((DataSourceDBH)(((DataSourceDefinition)(new ComponentElementReference(new ComplexIsn(MagicObjects.File, dataSourceDefinition.Isn, dataSourceDefinition.ComponentGlobalIsn)).ReferencedElement)).Dbh));
                        // An XML source with no fields yet keeps the wizard flag unchanged, so the
                        // caller can still show the wizard.
                        if (dataSourceDBH.FldCollection.Items.Count > 0)
                        {
                            shouldShowWizard = false;
                            // Yes reloads the XML definition with true, then reloads and refreshes
                            // every data source of the main component. No reloads with false only.
                            // Cancel changes nothing, but the wizard stays suppressed.
                            var result = MgMessageBox.Show(Properties.Resources.SearchAndReloadRelatedViews_s, Properties.Resources.XMLViewReloading_s, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
                            if (result == MessageBoxResult.Yes)
                            {
                                StudioDllWrapper.Instance.ReloadXmlDefinition(dataSourceDefinition.Isn, true);
                                ProjectManager.Instance.MainComponent.ReloadElements(DllObjectType.DataSources);
                                ProjectManager.Instance.MainComponent.RefreshElements(DllObjectType.DataSources);
                                UpdateDetails(dataSourceDefinition);
                            }
                            else if (result == MessageBoxResult.No)
                            {
                                StudioDllWrapper.Instance.ReloadXmlDefinition(dataSourceDefinition.Isn, false);
                                UpdateDetails(dataSourceDefinition);
                            }
                        }

                    }
                    else if (targetSourceFMInfo.IsSQLTable && !string.IsNullOrEmpty(dataSourceDefinition.DBName))
                    {
                        // A SQL table with a DB name set gets its definition from the repository,
                        // by environment database isn and DBH isn, instead of from the wizard.
                        shouldShowWizard = false;
                        ((DataRepository)this.MultipleElementManagerViewModel.MultipleElementManager).SqlDatabaseGetDefinition(environmentDatabase.Isn, currentDbh);
                        UpdateDetails(dataSourceDefinition);
                    }
                }
                currentDatabase = dataSourceDefinition.Database;
            }
        }

        /// <summary>
        /// Moving the view model to the element's position raises CurrentChanged, which runs the
        /// handler above and loads that row's details.
        /// </summary>
        public void SetItem(int isn)
        {
            ITableElement currentViewItem = this.MultipleElementManagerViewModel.MultipleElementManager.DataElementCollection.ByIsn(isn);
            int index = MultipleElementManagerViewModel.IndexOf(currentViewItem);
            MultipleElementManagerViewModel.MoveCurrentToPosition(index);
        }

        private void UpdateDetails(DataSourceDefinition dataSourceDefinition)
        {
            // Load is set back to SEL_LINE, so the row is no longer marked fully loaded when
            // GetItemDetails runs. The reloaded DBH is then sent to listeners with focus allowed.
            dataSourceDefinition.Load = LoadedValues.SEL_LINE;
            object obj = ((DataRepository)this.MultipleElementManager).GetItemDetails(dataSourceDefinition);
            OnCurrentItemChanged(obj as DataSourceDBH, true);
        }
        #endregion Zoom Handling
    }

}
