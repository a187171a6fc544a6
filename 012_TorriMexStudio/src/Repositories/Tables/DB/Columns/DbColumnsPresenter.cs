/*
 * Hosts the DB columns grid. It builds a DbColumnsManager over the main component, wraps it in a
 * DbColumnsViewModel as DataContext, and relays the view model's current-item changes and the
 * manager's column property changes to listeners. Update(dbh) points the same manager at a DBH's
 * field collection, or at its blank collection when dbh is null, and then swaps in a new view
 * model. Activate sets the DB columns context from the manager's handle. The nested column builder
 * makes the model, attribute and picture columns read-only through bindings.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Common.Controls;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Repositories.Tables.DB.Columns
{
    using util = com.torrimex.util;

    public class DbColumnsPresenter : MultipleElementsManagerPresenterBase
    {
        public event EventHandler CurrentItemChangedEvent;

        protected override bool NotifyOtherPresenters
        {
            get { return true; }
        }

        public DbColumnsPresenter()
            : base(new AttributeAwareColumnBuilder())
        {
            // The base receives an AttributeAwareColumnBuilder, then ColumnBuilder is replaced by
            // the nested subclass, which runs that same base customization first and then adds the
            // read-only bindings.
            ColumnBuilder = new DbColumnsColumnBuilder();
            DataContext = new DbColumnsViewModel(new DbColumnsManager(ProjectManager.Instance.MainComponent));
            
            SetEditMode(DataGridEditMode.CheckHasChanges);
            RegisterEventHandlers();
        }

        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The four names matched are the ones DbColumnsManager raises: FldName after a Name edit,
        /// and Attribute, Picture or Model after a PropertyValue change of that property type. Each
        /// is forwarded as data-change args built by the manager; any other property name is
        /// ignored.
        /// </summary>
        private void dbColumnsManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // FldName
            // Attribute
            // Picture
            // Model
            switch (e.PropertyName)
            {
                case "FldName":
                case "Attribute":
                case "Picture":
                case "Model":
                    log.Debug("Fld properties changed, notify editor pane");
                    OnPresenterDataChanged(MultipleElementManager.GetDataChangeEventArgs(e.PropertyName));
                    break;
            }
        }
       
        class DbColumnsColumnBuilder : AttributeAwareColumnBuilder
        {
            protected override void CustomizeColumn(DataGridColumn column, ColumnInfo columnInfo)
            {
                base.CustomizeColumn(column, columnInfo);

                Binding isReadOnlyBinding = null;
                // Matched by the column's related property name. The bindings read
                // IsModelReadOnly, IsAttributeReadOnly or IsPictureReadOnly under Data, and any
                // other column keeps the read-only state the base builder gave it.
                switch (columnInfo.RelatedPropertyInfo.Name)
                {
                    case "ModelsColumn":
                        isReadOnlyBinding = new Binding("Data.IsModelReadOnly");
                        break;
                    case "Attr":
                        isReadOnlyBinding = new Binding("Data.IsAttributeReadOnly");
                        break;
                    case "Picture":
                        isReadOnlyBinding = new Binding("Data.IsPictureReadOnly");
                        break;
                }

                if (isReadOnlyBinding != null)
                {
                    BindingOperations.SetBinding(column, DataGridColumn.IsReadOnlyProperty, isReadOnlyBinding);
                }
            }
        }

        private void RegisterEventHandlers()
        {
            this.MultipleElementManagerViewModel.CurrentChanged += multipleElementManagerViewModel_CurrentChanged;
            MultipleElementManagerViewModel.MultipleElementManager.PropertyChanged += dbColumnsManager_PropertyChanged;
        }

        /// <summary>
        /// Detaches the same two handlers that RegisterEventHandlers attached, after the base
        /// cleanup; while they stay attached, the manager's event holds a reference to this
        /// presenter.
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();
            this.MultipleElementManagerViewModel.CurrentChanged -= multipleElementManagerViewModel_CurrentChanged;

            MultipleElementManagerViewModel.MultipleElementManager.PropertyChanged -= dbColumnsManager_PropertyChanged;
        }

        public override void Update(object dbh)
        {
            log.DebugFormat("Updating DBH on presenter {0}",this);
            using (LoggingExtensions.Indent())
            {
                DbColumnsViewModel oldViewModel = DataContext as DbColumnsViewModel;
                // The old view model's handlers are removed before DataContext is replaced by a
                // new view model over the same manager.
                oldViewModel.UnregisterEventHandlers();

                DbColumnsManager dbColumnsManager = (DbColumnsManager)this.MultipleElementManager;
                if (dbh != null)
                {

                    DataSourceDBH datasource = (DataSourceDBH)dbh;
                    // Pairs the file magic object with the DBH's Isn and its element's
                    // ComponentGlobalIsn. The manager's Dbh property resolves through this
                    // reference, so its create, delete and edit rules (XML source, field limit)
                    // follow the new DBH.
                    Utils.ComponentElementReference dbhReference = new Utils.ComponentElementReference(
                                                                        new Utils.ComplexIsn(
                                                                        Property.MagicObjects.File,
                                                                        datasource.Isn, datasource.Element.ComponentGlobalIsn));
                    dbColumnsManager.DbhReference = dbhReference;

                    dbColumnsManager.DataElementCollection = datasource.FldCollection;
                }
                else
                {
                    //datasource is null, clear the CollectionView to reflect the change
                    dbColumnsManager.DataElementCollection = dbColumnsManager.blankCollection;
                }
                DbColumnsViewModel newViewModel = new DbColumnsViewModel(dbColumnsManager);
                this.DataContext = newViewModel;
                newViewModel.Refresh();

            }
        }


        public override bool Activate()
        {
            // Activating again returns true without setting the context again; if the base
            // refuses, no context is set and false is returned.
            if (IsActive)
                return true;

            if (!base.Activate())
                return false;

            log.DebugFormat("Entering {0}", this);
            DBContextManager.Instance.SetCurrentContext(
                        DBContextManager.CreateDbColumnsContext(MultipleElementManager.Handle));

            return true;
        }

        public override bool Deactivate()
        {
            if (!IsActive)
                return true;
            if (!base.Deactivate())
                return false;
            return true;
        }

        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            // For ModifyPicture the extra data is the selected column's Attr, or
            // StorageAttributeType.VOID when the current line is not a Fld, including when nothing
            // is selected; other zoom types use the base data.
            if (zoomType.Equals(ZoomType.ModifyPicture))
            {
                Fld currentColumn = MultipleElementManagerViewModel.CurrentTableElement as Fld;
                if (currentColumn != null)
                {
                    return currentColumn.Attr;
                }
                else
                    //return empty attribute
                    return util.StorageAttributeType.VOID;
            }

            return base.GetZoomExtraData(zoomType);
        }

        public override bool CanExec(CommandType command, IUIContext context)
        {
            StudioCommand commandId = command.ID;
            // Both checker commands report as executable whatever the context; every other command
            // defers to the base.
            if (commandId == StudioCommand.ExecuteChecker || commandId == StudioCommand.ExecuteCheckerToEnd)
                return true;

            return base.CanExec(command, context);
        }

        /// <summary>
        /// Re-raises the view model's CurrentChanged as CurrentItemChangedEvent with the original
        /// sender and args.
        /// </summary>
        private void multipleElementManagerViewModel_CurrentChanged(object sender, EventArgs e)
        {
            OnCurrentItemChanged(sender, e);
        }

        private void OnCurrentItemChanged(object sender, EventArgs e)
        {
            if (CurrentItemChangedEvent != null)
            {
                CurrentItemChangedEvent(sender, e);
            }
        }
    }// class

}
