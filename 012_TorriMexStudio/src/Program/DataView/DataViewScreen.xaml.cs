/*
 * Shows a task's data view as an editable grid of task lines and supplies a factory that builds
 * one such screen per task. The constructor and Refresh each wrap task.DataView in a new
 * MultipleElementManagerViewModel and set it as DataContext; header lines other than end links
 * count as groups. Property changes on the data view arrive through a weak event listener, and
 * selected names are forwarded to other presenters. Dirty state lives in MultipleElementManager
 * and is cleared on save and on reload, and deleting a line first asks the user to confirm.
 */
using com.torrimex.util;
using log4net;
using TorriMex.Common;
using TorriMex.Common.Controls;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.DataView.Header;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TorriMex.Studio.Program.DataView
{
    /// <summary>
    /// Interaction logic for DataViewScreen.xaml
    /// </summary>
    public partial class DataViewScreen : VaryingItemsPresenter, IWeakEventListener
    {
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Assigned only at the end of the constructor, so the constructor uses its parameter;
        /// Refresh and GetZoomExtraData read this field.
        /// </summary>
        private Task task;

        protected override bool NotifyOtherPresenters => true;

        public DataViewScreen (Task task)
            : base (new SingleColumnBuilder(), true)
        {
            this.InitializeComponent();

            // BaseDataGrid must be set before InitDataGrid and before the AllowDrop and
            // SelectionMode settings below, because all of them act on it.
            this.BaseDataGrid = this.DataViewBaseDataGrid;
            this.InitDataGrid();

            var hierbuilder = new TaskLineEditorHierarchyBuilder(task.DataView);
            this.DataContext = new MultipleElementManagerViewModel(task.DataView, hierbuilder);
            ((MultipleElementManagerViewModel)this.DataContext).IsGroupPredicate = (x => (x is TaskLineHeader) && (!(x is DataViewEndLink)));

            // With an empty property name the manager reports every property change, and it
            // delivers them through ReceiveWeakEvent. The weak subscription lets the data view
            // keep no strong reference to this screen.
            PropertyChangedEventManager.AddListener(task.DataView, this, String.Empty);

            this.RegisterDragAndDropEvents();
            // Dropping is allowed only when the view model supports move drops. Multi-selection
            // support picks Extended selection; otherwise selection is Single, and a missing view
            // model gives no drop and Single.
            this.BaseDataGrid.AllowDrop = MultipleElementManagerViewModel != null &&
                             MultipleElementManagerViewModel.SupportLineManipulation(LineManipulationType.DROP_EFFECT_MOVE);
            this.BaseDataGrid.SelectionMode = MultipleElementManagerViewModel != null &&
                                              MultipleElementManagerViewModel.SupportMultiSelection()
                                                  ? DataGridSelectionMode.Extended
                                                  : DataGridSelectionMode.Single;
            this.task = task;
        }
        

        /// <summary>
        /// Any edit in progress is cancelled rather than committed, and its row handlers are
        /// removed before the grid content changes.
        /// </summary>
        private void BeforeRefresh()
        {
            if (IsEditing)
            {
                // Cancel any current editing, and unregister the corresponding event handlers.
                BaseDataGrid.CancelEdit();
                BaseDataGrid.UnregisterRowEventHandlers();
            }
        }

        /// <summary>
        /// changedItemIndex must be a valid index into BaseDataGrid.Items. The item is made visible
        /// in the hierarchy before it becomes current, and editing then starts on it.
        /// </summary>
        private void AfterRefresh(int changedItemIndex)
        {
            this.HierarchyView.EnsureVisibility(BaseDataGrid.Items[changedItemIndex]);
            ItemsView.MoveCurrentToPosition(changedItemIndex);
            this.BaseDataGrid.UpdateFocusAndBeginEditing();
        }

        #region Events

        private void DataView_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Only these two property names are forwarded to other presenters; every other change
            // is ignored here.
            switch (e.PropertyName)
            {
                case "VariableName":
                case "OperationLineSelectedValue":
                    log.Debug("variable name changed, notify editor pane");
                    OnPresenterDataChanged(MultipleElementManager.GetDataChangeEventArgs(e.PropertyName));
                    break;
            }
        }

        public override bool IsDocDataDirty()
        {
            return MultipleElementManager.IsDirty;
        }

        public override void ReloadDocData(bool isClosing)
        {
            MultipleElementManager.IsDirty = false;
        }

        /// <summary>
        /// PauseEditing with Commit keeps pending cell edits instead of dropping them. saveCanceled
        /// is always 0, so this screen never cancels a save.
        /// </summary>
        public override void SaveDocData(out int saveCanceled)
        {
            using (this.BaseDataGrid.PauseEditing(DataGridEditAction.Commit))
            {
                this.BaseDataGrid.StopEditing(false);
                saveCanceled = 0;
                MultipleElementManager.IsDirty = false;
            }
        }
        

        #region IPresenter Members

        public override void HandleCommand(CommandType command)
        {
            switch(command.ID)
            {
                case StudioCommand.DeleteLine:
                    // prompt becomes DeleteLine's argument and hasResult decides whether deletion
                    // happens at all. Row header starting an operation: Yes gives (prompt true,
                    // delete), No gives (false, delete), Cancel does nothing. Any other line: only
                    // Yes deletes, with prompt false.
                    var prompt = false;
                    bool hasResult = true;
                    MessageBoxResult result;

                    // The current element is assumed to be a TaskLine, and the cast throws
                    // otherwise.
                    var line = (TaskLine)MultipleElementManagerViewModel.CurrentTableElement;

                    // Dataview: If the line is starting another operation, ask the user whether to delete the remaining columns
                    if (line.IsRowHeader && line.Flw.IsOprBeginLink)
                    {
                        result = MgMessageBox.ConfirmationBoxYesNoCancel(Properties.Resources.DataViewConfirmDelColumns_s);
                        prompt = (result == MessageBoxResult.Yes);
                        hasResult = (result == MessageBoxResult.Yes || result == MessageBoxResult.No);
                    }
                    else
                    {
                        result = MgMessageBox.ConfirmationBox(Properties.Resources.ConfirmDeleteOperation_s);
                        hasResult = (result == MessageBoxResult.Yes);
                    }

                    // Check if we are to delete the line
                    if (hasResult)
                        MultipleElementManagerViewModel.DeleteLine(prompt);
                    break;
                default:
                    base.HandleCommand(command);
                    break;
            }
        }

        /// <summary>
        /// Each case casts the current element to the type its zoom needs: a variable operation for
        /// the picture and column zooms, a data view header for the key zoom.
        /// </summary>
        protected override Object GetZoomExtraData(ZoomType zoomType)
        {
            switch (zoomType)
            {
                case ZoomType.ModifyPicture:
                    return ((DataViewVariableOperation) MultipleElementManagerViewModel.CurrentTableElement).Variable.AttributeSelectedValue;
                case ZoomType.SelectDataSourceKeys:
                    return ((DataViewHeader) MultipleElementManagerViewModel.CurrentTableElement).DbhSource.ReferencedElementKey;
                case ZoomType.SelectDataSourceColumns:
                    // Uses the task field, not the current line, to turn the variable's Vee into
                    // the value returned.
                    return task.GetDbhComplexIsn(((DataViewVariableOperation)MultipleElementManagerViewModel.CurrentTableElement).Variable.Vee);
                default:
                    // The default data for all zoom targets is the calling task object.
                    return ((TaskLine)MultipleElementManagerViewModel.CurrentTableElement).Task;
            }
        }

        /// <summary>
        /// Builds a fresh view model and hierarchy builder instead of updating the current one, so
        /// the group predicate has to be set again before the view model's own Refresh.
        /// </summary>
        public override void Refresh()
        {
            var hierbuilder = new TaskLineEditorHierarchyBuilder(task.DataView);
            this.DataContext = new MultipleElementManagerViewModel(task.DataView, hierbuilder);
            ((MultipleElementManagerViewModel)this.DataContext).IsGroupPredicate = (x => (x is TaskLineHeader) && (!(x is DataViewEndLink)));
            ((MultipleElementManagerViewModel) this.DataContext).Refresh();
        }

        /// <summary>
        /// A change to one of the listed properties rebinds the whole display and skips the base
        /// handling. Other property changes, and non-property change events, go to the base class.
        /// </summary>
        public override void RefreshDisplayBindings(DataChangeEventArgs e)
        {
            var ee = e as PropertyDataChangeEventArgs;
            if (ee != null)
            {
                switch (ee.propertyName)
                {
                    case "FldName":
                    case "Name":
                    case "OperationLineSelectedValue":
                    case "Attribute":
                    case "Picture":
                    case "Model":
                        this.RefreshBindings();
                        return;
                }
            }
            base.RefreshDisplayBindings(e);
        }

        #endregion

        /// <summary>
        /// This listener is registered only with PropertyChangedEventManager, so the cast to
        /// PropertyChangedEventArgs holds. Returning true marks the event as handled.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            this.DataView_PropertyChanged(sender, (PropertyChangedEventArgs)e);
            return true;
        }

        #endregion

        /// <summary>
        /// The width is set at Render priority, after loading finishes, so the combo box ends at
        /// 111.
        /// </summary>
        private void ComboBox_Loaded(Object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new Action(() =>
            {
                ((FrameworkElement)sender).Width = 111;
            }));

            System.Windows.Controls.ComboBox comboBox = (ComboBox)sender;
            // The handler unsubscribes itself, so the width and binding are set up only on the
            // first load.
            comboBox.Loaded -= ComboBox_Loaded;
            // A SelectedValue binding from markup is kept. Otherwise SelectedValue is bound
            // two-way to LineType, and each selection change reaches the source at once.
            if (comboBox.GetBindingExpression(Selector.SelectedValueProperty) == null)
            {
                var binding = new System.Windows.Data.Binding("LineType") { Mode = System.Windows.Data.BindingMode.TwoWay, UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged };
                comboBox.SetBinding(Selector.SelectedValueProperty, binding);
            }
        }

        /// <summary>
        /// Like ComboBox_Loaded, this runs once per control and sets the width to 43 at Render
        /// priority.
        /// </summary>
        private void ContentControl_Loaded(Object sender, RoutedEventArgs e)
        {
            ((FrameworkElement)sender).Loaded -= ContentControl_Loaded;
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new Action(() =>
            {
                ((FrameworkElement)sender).Width = 43;
            }));
        }
    }

    /// <summary>
    /// Each CreatePresenter call returns a new DataViewScreen for the same task given to the
    /// constructor.
    /// </summary>
    public class DataviewScreenFactory : IPresenterFactory
    {
        private readonly Task task;
        public DataviewScreenFactory(Task task)
        {
            this.task = task;
        }
        public IPresenter CreatePresenter()
        {
            return new DataViewScreen(task);
        }
    }
}
