using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;
using TorriMex.Common.ViewModel;
using TorriMex.Common.Utils;
using System.Diagnostics;
using log4net;
using log4net.Core;
using System.Windows.Threading;

namespace TorriMex.Common.Controls
{
    /// <summary>
    /// A DataGridTemplateColumn that uses a template resource name provider to look up the template for its cells.
    /// </summary>
    public class MgDataGridTemplateColumnSingleColumn : DataGridTemplateColumn
    {
        /// <summary>
        /// Column whose cells commit the pending edit before a click or Tab moves focus. The
        /// handlers are registered once per class, so they see every DataGridCell in the process
        /// and must filter by column type.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        static MgDataGridTemplateColumnSingleColumn()
        {
            // Class handlers run for all DataGridCell instances of every grid, before instance
            // handlers. That is why each handler checks that the cell's Column is this type.
            EventManager.RegisterClassHandler(typeof(DataGridCell)
                , DataGridCell.PreviewMouseDownEvent, new MouseButtonEventHandler(DataGridCell_PreviewMouseDown));
            EventManager.RegisterClassHandler(typeof(DataGridCell)
                , DataGridCell.PreviewKeyDownEvent, new KeyEventHandler(DataGridCell_PreviewKeyDown));
        }

        /// <summary>
        /// Gets the owner DataGrid for this column
        /// </summary>
        public MgDataGrid OwnerDataGrid { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ownerDataGrid">The owning data grid.</param>
        /// <param name="templateResourceNameProvider">A template resource name provider used to look up templates</param>
        public MgDataGridTemplateColumnSingleColumn(MgDataGrid ownerDataGrid, ITemplateResourceNameProvider templateResourceNameProvider)
        {
            this.OwnerDataGrid = ownerDataGrid;
            // Subscribes to the owner grid, so the grid keeps this column reachable until
            // UnregisterEventHandlers is called.
            this.OwnerDataGrid.PreparingCellForEdit += OwnerDataGrid_PreparingCellForEdit;

            if (templateResourceNameProvider != null)
            {
                this.CellEditingTemplateSelector = new TemplateSelector(templateResourceNameProvider, ownerDataGrid, true);
                // The same selector serves display too. Its isEditingTemplate flag is true, so the
                // "Edit" suffix is never trimmed and both modes get the editing template.
                this.CellTemplateSelector = CellEditingTemplateSelector;
            }
            else
            {
                var defaultTemplate = (DataTemplate)ownerDataGrid.TryFindResource("TypedTaskLineTemplate");
                // Without a provider, both templates use a fixed resource. If the resource is
                // missing, the cast of null gives null templates.
                CellTemplate = CellEditingTemplate = defaultTemplate;
            }
        }

        /// <summary>
        /// Must be called when the column is discarded, or the grid's PreparingCellForEdit keeps it
        /// alive and still invokes it.
        /// </summary>
        public void UnregisterEventHandlers()
        {
            this.OwnerDataGrid.PreparingCellForEdit -= OwnerDataGrid_PreparingCellForEdit;
        }

        private static void DataGridCell_PreviewMouseDown(object sender, MouseButtonEventArgs eventArgs)
        {
            log.LogSeparator(Level.Debug);
            log.DebugFormat("Mouse down on template column: sender = {0}, source = {1}, original source = {2}", sender, eventArgs.Source, eventArgs.OriginalSource);
            FrameworkElement originalSourceElement = eventArgs.OriginalSource as FrameworkElement;
            DataGridCell clickedCell = (DataGridCell)sender;

            //this flag indicates whether we should attempt to commit the entity editing of the entity, since there could have been no entity editing to commit.
            bool performedEndEdit = true;
            
            using (LoggingExtensions.Indent())
            {
                //ignore mouse down on combo boxes in templates
                if (originalSourceElement == null || UIUtils.GetAncestor<ComboBoxItem>(originalSourceElement) != null)
                {
                    log.Debug("Ignoring click on combo box");
                    return;
                }

                //only handle mouse down if this is one of the cell templates we are interested in handling clicks to.
                if (clickedCell.Column is MgDataGridTemplateColumnSingleColumn)
                {
                    var sourceGrid = ((MgDataGridTemplateColumnSingleColumn)clickedCell.Column).OwnerDataGrid;
                    var clickInGridCoordinates = Mouse.GetPosition(sourceGrid);
                    var focusManager = GetFocusManager(clickedCell.Column, clickedCell);
                    var newFocusTarget = GetEditableFocusTarget(eventArgs.OriginalSource as FrameworkElement, focusManager);

                    //if the current row was changed, and this cell is the current cell in another now-active row, 
                    //we want to raise click events for this button on the new active row.
                    if (!UIUtils.GetAncestor<DataGridRow>(clickedCell).Equals(sourceGrid.CurrentRow))
                    {
                        log.Debug("Row was changed during click: raising click button on new row.");
                        FocusAndRaiseButtonEvent(clickedCell, clickInGridCoordinates, newFocusTarget);
                    }

                    Expander expander = UIUtils.GetAncestor<Expander>(eventArgs.OriginalSource as FrameworkElement);
                    if(expander != null)
                    {
                        log.Debug("Clicked on expander");
                        // Toggles by hand and marks the event handled, which keeps the grid from
                        // treating the click as a cell click. The commit and focus logic below
                        // still runs.
                        expander.IsExpanded = !expander.IsExpanded;
                        eventArgs.Handled = true;
                    }

                    //suppress begin edit while ending cell edit
                    using (new CommandSuppresser(DataGrid.BeginEditCommand, sourceGrid))
                    {
                        //when a template column is first clicked, we want to attempt to commit the cell editing the same way DataGridCell does for 
                        //editable cells.
                        DataGridCell currentCell = sourceGrid.GetCurrentCell();
                        if (currentCell != null)
                        {
                            //don't end editing or handle the click anymore if there is no need to - that is if the click is within the current 
                            //row/cell element.
                            var currentFocusManager = GetFocusManager(currentCell.Column, currentCell);
                            var currentFocusedElement = currentFocusManager.FocusedElement;
                            if(currentFocusedElement != null && newFocusTarget != null)
                            {
                                // Clicking the element that already has focus, or a container of
                                // it, needs no commit. Returning here leaves the click to normal
                                // processing.
                                if (currentFocusedElement == newFocusTarget || newFocusTarget.IsAncestorOf(currentFocusedElement))
                                {
                                    log.DebugFormat("Focus target ({0}) is contained within the focused element ({1}). No special handling is required.", newFocusTarget, currentFocusedElement);
                                    return;
                                }
                            }

                            // Commits only when a row is being edited and the focused element has
                            // an editable property. Otherwise performedEndEdit stays true and
                            // focus just moves.
                            if (currentFocusedElement != null && currentFocusedElement != newFocusTarget 
                                && sourceGrid.CurrentRow != null && sourceGrid.CurrentRow.IsInEdit 
                                && UIUtils.HasEditableProperty(currentFocusedElement))
                            {
                                log.Debug("Committing edit on current cell.");
                                bool dataRefreshingField = false;
                                // When a data-refreshing field was committed, that refresh ends
                                // the entity edit. The click is swallowed and no focus move
                                // happens.
                                if (!sourceGrid.CommitDataRefreshingField(ref dataRefreshingField))
                                {
                                    performedEndEdit = sourceGrid.EndCellContentEdit();
                                    // A failed end edit, for example on a validation error,
                                    // swallows the click and skips the focus move, so the user
                                    // stays on the invalid cell.
                                    if (!performedEndEdit)
                                    {
                                        eventArgs.Handled = true;
                                    }
                                    else
                                    {
                                        // Pushes the editor's value to its binding source only
                                        // after the cell edit ended successfully.
                                        UIUtils.UpdateBoundSource(currentFocusedElement);
                                    }
                                }
                                else
                                {
                                    //entity editing commit indirectly occurs by the refreshing of fields.
                                    eventArgs.Handled = true;
                                    performedEndEdit = false;
                                }
                            }
                        }

                        if (performedEndEdit)
                        {
                            log.Debug("Edit ended --> moving focus.");
                            //whether or not this is the same cell, give keyboard focus to the editable element.
                            focusManager.MoveFocusTo(newFocusTarget, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hit-tests after focus changes finish, using the grid-relative click position captured
        /// before the row changed, and invokes the button found there. The focus target is resolved
        /// lazily when the caller had none.
        /// </summary>
        private static void FocusAndRaiseButtonEvent(DataGridCell clickedCell, Point mousePosition, FrameworkElement focusTarget)
        {
            var ownerGrid = ((MgDataGridTemplateColumnSingleColumn)clickedCell.Column).OwnerDataGrid;
            IFocusManager clickedCellFocusManager = GetFocusManager(clickedCell.Column, clickedCell);
            ownerGrid.EnqueuePostFocusAction(() =>
            {
                FrameworkElement focusedElement = ownerGrid.InputHitTest(mousePosition) as FrameworkElement;
                if (focusedElement != null && clickedCell != null)
                {
                    if (focusTarget == null)
                    {
                        focusTarget = GetEditableFocusTarget(focusedElement, clickedCellFocusManager);
                        clickedCellFocusManager.MoveFocusTo(focusTarget, true);
                    }
                    UIUtils.InvokeButtonCommand(focusedElement);
                }
            });
        }

        /// <summary>
        /// Falls back to the first eligible control inside the nearest Zoomable ancestor when the
        /// clicked element itself cannot take focus. Returns null if neither yields a target.
        /// </summary>
        private static FrameworkElement GetEditableFocusTarget(FrameworkElement element, IFocusManager clickedCellFocusManager)
        {
            FrameworkElement focusTarget = clickedCellFocusManager.GetEligibleFocusTarget(element);
            if (focusTarget == null)
            {
                Zoomable zoomableAncestor = UIUtils.GetAncestor<Zoomable>(element);
                if (zoomableAncestor != null)
                {
                    Control eligibleControl = UIUtils.GetVisualChild<Control>(zoomableAncestor,
                        v => clickedCellFocusManager.GetEligibleFocusTarget(v) != null,
                        SearchOrder.FirstToLast);
                    if (eligibleControl != null)
                    {
                        focusTarget = clickedCellFocusManager.GetEligibleFocusTarget(eligibleControl);
                    }
                }
            }
            return focusTarget;
        }

        private static void DataGridCell_PreviewKeyDown(object sender, KeyEventArgs eventArgs)
        {
            if (eventArgs.Key == Key.Tab)
            {
                // Only plain Tab and Shift+Tab are taken over. Ctrl+Tab and other combinations
                // keep default handling.
                if (Keyboard.Modifiers == ModifierKeys.None || Keyboard.Modifiers == ModifierKeys.Shift)
                {
                    //this flag indicates whether we should attempt to commit the entity editing of the entity, since there could have been no entity editing to commit.
                    bool performedEndEdit = true;

                    DataGridCell clickedCell = (DataGridCell)sender;
                    if (clickedCell.Column is MgDataGridTemplateColumnSingleColumn)
                    {
                        // Default Tab navigation is always suppressed for this column, even when
                        // the commit fails and focus stays put.
                        eventArgs.Handled = true;
                        IFocusManager focusManager = GetFocusManager(clickedCell.Column, clickedCell);
                        if (focusManager.FocusedElement != null)
                        {
                            var dataGrid = ((MgDataGridTemplateColumnSingleColumn)clickedCell.Column).OwnerDataGrid;
                            bool dataRefreshingField = false;
                            //commit the save
                            if (!dataGrid.CommitDataRefreshingField(ref dataRefreshingField))
                            {
                                //when a template column is first clicked, we want to attempt to commit the cell editing the same way DataGridCell does for 
                                //editable cells.
                                performedEndEdit = dataGrid.EndCellContentEdit();

                                if (performedEndEdit)
                                {
                                    UIUtils.UpdateBoundSource(focusManager.FocusedElement);
                                }
                            }

                            // A refreshing field counts as a completed commit. Focus is still not
                            // moved, because the refresh rebuilds the content.
                            if (dataRefreshingField)
                            {
                                performedEndEdit = false;
                            }

                        }

                        if (performedEndEdit)
                        {
                            //move focus to the next focusable element.
                            FocusNavigationDirection focusDirection = FocusNavigationDirection.Next;
                            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                            {
                                focusDirection = FocusNavigationDirection.Previous;
                            }
                            // Deferred at Input priority so the focus move happens after the
                            // commit's layout and binding updates are processed.
                            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => focusManager.MoveFocus(focusDirection)), DispatcherPriority.Input);
                        }

                    }
                }
            }
        }

        private void OwnerDataGrid_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            log.DebugLogMethod(sender, e.Row.Item);
            MgDataGrid dataGrid = (MgDataGrid)sender;
            // The event fires for every column of the grid, so only the instance that owns the
            // current column reacts.
            if(dataGrid.CurrentColumn as MgDataGridTemplateColumnSingleColumn == this)
            {
                log.LogMessage(Level.Finer, "Updating focus on current cell");
                var cell = dataGrid.GetCurrentCell();
                GetFocusManager(this, cell).UpdateFocus();
            } 
        }

        private void SetControlTemplateBehavior(FrameworkElement frameworkElement)
        {
            KeyboardNavigation.SetTabNavigation(frameworkElement, KeyboardNavigationMode.Cycle);
        }

        public FrameworkElement MgGetCellEditor(DataGridCell cell)
        {
            return GetFocusManager(this, cell).FocusedElement;
        }

        /// <summary>
        /// The column argument is unused. The focus manager is resolved per cell by the grid.
        /// </summary>
        private static IFocusManager GetFocusManager(DataGridColumn column, DataGridCell cell)
        {
            return MgDataGrid.GetCellFocusManager(cell);
        }
    }
}
