/*
 * Shows and edits the index segments and keys of one database table in a hierarchical grid, with
 * key rows styled apart from segment rows. The constructor wires a DbIndexManager into a
 * DbIndexViewModel and subscribes to that manager's property changes. Update later points the same
 * manager at a table's collections, or at blank ones, and binds a fresh view model over it.
 * Deletion is handled here rather than in the base: the row position recorded in HandleCommand is
 * read again in OnMultipleElementManagerViewModelBeforeChange to decide whether each removal goes
 * through the base handling. Activation publishes a DB-index context built from the current key
 * collection's handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using log4net;
using TorriMex.Common.Controls;
using TorriMex.Common.Utils;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Utils;
using CollectionChangeEventArgs = TorriMex.Studio.DataElement.CollectionChangeEventArgs;

namespace TorriMex.Studio.Repositories.Tables.DB.Keys
{
    /// <summary>
    /// This is the class behind the file that dispalys the db index tables
    /// </summary>
    public class DbIndexPresenter : MultipleElementsManagerPresenterBase
    {
        /// <summary>
        /// Logger for this type; the deletion path writes a debug entry through it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Position in the visible hierarchy where the current deletion started. HandleCommand sets
        /// it before any DeleteLineAt call, and OnMultipleElementManagerViewModelBeforeChange
        /// compares each removal against the row at this position. It holds 0 until the first
        /// delete.
        /// </summary>
        private int deletionInvocationItemPosition;

        protected override bool NotifyOtherPresenters
        {
            get { return true; }
        }

        #region Construction

        /// <summary>
        /// The base receives a plain attribute-aware builder, and ColumnBuilder is then replaced by
        /// the nested DbIndexColumnBuilder, which adds per-row read-only bindings for the Size and
        /// SegOrder columns.
        /// </summary>
        public DbIndexPresenter()
            : base(new AttributeAwareColumnBuilder())
        {
            ColumnBuilder = new DbIndexColumnBuilder();

            // The theme dictionary is merged before the row style selector is assigned, so style
            // lookups made from rows can reach its resources.
            UIUtils.AddDictionary(this, "pack://application:,,,/Torrimex.Studio;component/Themes/DataRepositoryStyles.xaml");

            // This manager instance is kept for the presenter's life: Update casts
            // MultipleElementManager back to DbIndexManager and only swaps its collections.
            var manager = new DbIndexManager();
            DataContext = new DbIndexViewModel(manager);

            // Key rows get their own style and segment rows fall back to the default; see
            // DbhIndexPresenterRowStyleSelector.
            BaseDataGrid.RowStyleSelector = new DbhIndexPresenterRowStyleSelector();

            SetEditMode(DataGridEditMode.Single);

            // Must run after DataContext is set, because it reads the manager from the view model.
            RegisterEventHandlers();
        }

        private void RegisterEventHandlers()
        {
            var viewModel = (DbIndexViewModel) DataContext;
            viewModel.MultipleElementManager.PropertyChanged += DbIndexManager_PropertyChanged;
        }

        /// <summary>
        /// Detaches from the same manager instance the constructor attached to; Update never
        /// replaces that instance, so the single constructor subscription is the one removed here.
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            base.UnregisterEventHandlers();

            var viewModel = (DbIndexViewModel) DataContext;
            viewModel.MultipleElementManager.PropertyChanged -= DbIndexManager_PropertyChanged;
        }

        /// <summary>
        /// Only KeyName changes are forwarded as presenter data changes; every other property name
        /// is ignored.
        /// </summary>
        private void DbIndexManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "KeyName":
                    OnPresenterDataChanged(MultipleElementManager.GetDataChangeEventArgs(e.PropertyName));
                    break;
            }
        }

        #endregion Construction

        #region Public Methods

        /// <summary>
        /// Points the shared manager at a table and rebuilds the view model. The old view model's
        /// handlers are removed first so it stops reacting once replaced. A non-null dbh must be a
        /// DataSourceDBH, or the casts throw; it supplies a table reference plus its segment and
        /// key collections. With null, the manager gets its blank collections and DbhReference
        /// keeps whatever value it had before.
        /// </summary>
        public override void Update(object dbh)
        {
            ((DbIndexViewModel)DataContext).UnregisterEventHandlers();

            var manager = (DbIndexManager)MultipleElementManager;

            if (dbh != null)
            {
                // The reference identifies the table as a File object by the table's own Isn and
                // the global Isn of its component.
                var reference = new ComponentElementReference(new ComplexIsn(MagicObjects.File, ((DataSourceDBH)dbh).Isn, ((DataSourceDBH)dbh).Element.ComponentGlobalIsn));
                manager.DbhReference = reference;
                manager.DataElementCollection = ((DataSourceDBH) dbh).IndexSegCollection;
                manager.KeyCollection = ((DataSourceDBH) dbh).KeyCollection;
            }
            else
            {
                manager.DataElementCollection = manager.BlankSegCollection;
                manager.KeyCollection = manager.BlankKeyCollection;
            }

            // A new view model is bound over the same manager, and Refresh loads it from the
            // collections just assigned.
            var viewModel = new DbIndexViewModel(manager);
            DataContext = viewModel;
            
            viewModel.Refresh();
        }

        /// <summary>
        /// Only DeleteLine is handled here; every other command goes to the base. BeginEditCommand
        /// is suppressed on the grid while the switch runs.
        /// </summary>
        public override void HandleCommand(CommandType command)
        {
            bool handled = false;

            using (new CommandSuppresser(DataGrid.BeginEditCommand, BaseDataGrid))
            {
                switch (command.ID)
                {
                    case StudioCommand.DeleteLine:
                        {
                            bool isKey = false;
                            bool hasRelatedSegment = false;
                            // Only segment rows are checked. The same call sets isKey, which picks
                            // the pair of positions deleted below.
                            if (MultipleElementManagerViewModel.CurrentTableElement is IndexSegColumns)
                            {
                                //Check if this segment (column) is related to any key element 
                                //If it is related to any key element then we will send a different confirmation message notifying the same.
                                hasRelatedSegment = ((DbIndexManager) MultipleElementManager).HasRelatedSegment(MultipleElementManagerViewModel.CurrentTableElement as IndexSegColumns, out isKey);
                            }

                            MessageBoxResult dialogResult;

                            if (hasRelatedSegment)
                            {
                                dialogResult = MgMessageBox.ConfirmationBox(TorriMex.Studio.Properties.Resources.ConfirmDeleteRelatedSegment_S);
                            }
                            else
                            {
                                dialogResult = MgMessageBox.ConfirmationBox(TorriMex.Studio.Properties.Resources.ConfirmDeleteOperation_s);
                            }

                            // Answering No changes nothing, but the command still counts as
                            // handled, so the base never sees it.
                            if (dialogResult == MessageBoxResult.Yes)
                            {
                                // Any pending cell edit is discarded before rows are removed.
                                BaseDataGrid.CancelEdit();

                                // Stored in a field rather than a local because
                                // OnMultipleElementManagerViewModelBeforeChange reads it during
                                // each DeleteLineAt.
                                deletionInvocationItemPosition = ((HierarchyView)MultipleElementManagerViewModel).CurrentPosition;
                                // The deletes run with the current item unselected; disposing the
                                // returned object ends that state.
                                using (TemporarilyUnselectCurrentItem())
                                {
                                    log.Debug("Deleting item");
                                    using (LoggingExtensions.Indent())
                                    {
                                        if (hasRelatedSegment)
                                        {
                                            //If segment is related to a key then we need to delete the segment and its related key.
                                            if (!isKey)
                                            {
                                                //we want to remove the segment which is the parent of the key
                                                //Note bene: this moves parent rows to look as if they are at the child level.
                                                deletionInvocationItemPosition++;
                                            }
                                            // Worked example: if the current row is at 4 and isKey
                                            // is false, the position becomes 5, so the row at 5 is
                                            // removed and then the row now at 4. If isKey is true,
                                            // the rows at 4 and 3 are removed.
                                            MultipleElementManagerViewModel.DeleteLineAt(deletionInvocationItemPosition);
                                            //after the previous removal the element's "child" moves:
                                            MultipleElementManagerViewModel.DeleteLineAt(deletionInvocationItemPosition - 1);
                                        }
                                        else
                                        {
                                            // A row with no related row is removed on its own at
                                            // the recorded position.
                                            MultipleElementManagerViewModel.DeleteLineAt(deletionInvocationItemPosition);
                                        }
                                    }
                                }
                            }

                            handled = true;
                        }
                        break;
                }
            }

            if (!handled)
            {
                base.HandleCommand(command);
            }
        }

        /// <summary>
        /// Calling again while already active returns true without resetting the context. The DB
        /// context is set only after the base activation succeeds.
        /// </summary>
        public override bool Activate()
        {
            if (IsActive)
            {
                return true;
            }
            if (!base.Activate())
            {
                return false;
            }

            // The context uses the handle of the key collection currently assigned to the manager,
            // so it follows the most recent Update.
            DBContextManager.Instance.SetCurrentContext(
                DBContextManager.CreateDbIndexesContext(((DbIndexManager) MultipleElementManager).KeyCollection.Handle));

            return true;
        }

        /// <summary>
        /// Returns true when already inactive; otherwise returns the base result.
        /// </summary>
        public override bool Deactivate()
        {
            if (!IsActive)
            {
                return true;
            }

            if (!base.Deactivate())
            {
                return false;
            }

            return true;
        }

        #endregion Public Methods

        #region private methods

        /// <summary>
        /// Column-selection zooms receive the key of the table referenced by the manager, as set in
        /// Update; every other zoom type gets null.
        /// </summary>
        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            switch (zoomType)
            {
                case ZoomType.SelectDataSourceColumns:
                    return ((DbIndexManager)MultipleElementManagerViewModel.MultipleElementManager).DbhReference.ReferencedElementKey;
                default:
                    return null;
            }
        }

        /// <summary>
        /// During a removal, if the visible row at the recorded deletion position is not the
        /// element being removed, the base handling is skipped: the edit is stopped and the visuals
        /// are forced to refresh instead. Matching removals and all other actions go to the base.
        /// </summary>
        protected override void OnMultipleElementManagerViewModelBeforeChange(object sender, CollectionChangeEventArgs eventArgs)
        {
            MultipleElementManagerViewModel viewModel = sender as MultipleElementManagerViewModel;
            if (eventArgs.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                // Elements are compared by Isn, and only the first element of the changeset is
                // checked.
                if (((ITableElement)viewModel.VisibleItems[deletionInvocationItemPosition].Data).Isn != ((ITableElement) (eventArgs.Changeset.First())).Isn)
                {
                    StopEdit(false);
                    UIUtils.ForceVisualRefresh();
                    return;
                }
            }
            base.OnMultipleElementManagerViewModelBeforeChange(sender, eventArgs);
        }

        /// <summary>
        /// Binds IsReadOnly for the Size and SegOrder columns to the row data's IsSizeReadOnly and
        /// IsSegOrderReadOnly flags; all other columns keep the base settings.
        /// </summary>
        private class DbIndexColumnBuilder : AttributeAwareColumnBuilder
        {
            protected override void CustomizeColumn(DataGridColumn column, ColumnInfo columnInfo)
            {
                // The base customization runs first, so the binding set below replaces any
                // IsReadOnly value it applied.
                base.CustomizeColumn(column, columnInfo);

                Binding customBinding = null;

                switch (columnInfo.RelatedPropertyInfo.Name)
                {
                    case "Size":
                        customBinding = new Binding("Data.IsSizeReadOnly");
                        break;
                    case "SegOrder":
                        customBinding = new Binding("Data.IsSegOrderReadOnly");
                        break;
                }

                if (customBinding != null)
                {
                    BindingOperations.SetBinding(column, DataGridColumn.IsReadOnlyProperty, customBinding);
                }
            }
        }

        #endregion
        /// <summary>
        /// Both checker commands are always enabled here, whatever row is current; all other
        /// commands defer to the base.
        /// </summary>
        public override bool CanExec(CommandType command, IUIContext context)
        {
            switch (command.ID)
            {
                case StudioCommand.ExecuteChecker:
                case StudioCommand.ExecuteCheckerToEnd:
                    return true;
            }
            return base.CanExec(command,context);
        }
    }
    /// <summary>
    /// Chooses the DbhIndexKeyLine style for rows whose data is a Key and the default style for
    /// everything else.
    /// </summary>
    internal class DbhIndexPresenterRowStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            // Assumes each item is a HierarchyItemView.
            HierarchyItemView itemView = item as HierarchyItemView;

            if (itemView.Data is Key)
            {
                // FindResource searches from the row container upward and then in the application
                // resources. The as-cast gives null if the resource is not a Style, and that case
                // falls through to the default.
                Style style = ((FrameworkElement)container).FindResource("DbhIndexKeyLine") as Style;
                if (style != null)
                {
                    return style;
                }
            }

            return base.SelectStyle(item, container);
        }
    }
}
