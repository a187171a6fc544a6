/*
 * Keeps keyboard focus on the cells of one MgDataGrid. Public calls move focus between cells, and
 * a handler on the current row reacts when focus enters that row from elsewhere. Subclasses choose
 * where focus lands in a row through MoveFocusToRow, and keep extra state in
 * StoreAdditionalFocusInfo, which runs whenever LastFocusedCell changes. Each public entry point
 * disables row event handling while it runs, so its own focus moves are not handled again as row
 * focus gains.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using log4net;
using log4net.Core;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls
{
  public abstract class DataGridRowFocusManagerBase : IFocusManager
  {
    #region Instance pseudo-constructor

    public DataGridRowFocusManagerBase(MgDataGrid grid) {
      // Type name and hash code, e.g. "ColumnDrivenRowFocusManager#1234"; this is pushed as the
      // log context in each entry point and returned by ToString.
      Identifier = String.Format("{0}#{1}", GetType().Name, GetHashCode());

      ManagedGrid = grid;

      IsHandlingRowEvents = true;
    }

    #endregion

    #region Public members

    /// <summary>
    /// Adopts the grid's current row and lets the subclass place focus in it. It then records the
    /// focused cell and, for an editing cell without its own focus manager, focuses the first
    /// control inside that cell.
    /// </summary>
    public void UpdateFocus() {
      using (DisableRowEventHandling()) {
        using (log4net.NDC.Push(Identifier)) {
          log.DebugLogMethod();
          log.LogStackTrace(Level.Finest, 5, 1);

          CurrentRow = ManagedGrid.CurrentRow;

          if (CurrentRow != null) {
            MoveFocusToRow(currentRow);
          }

          StoreCurrentFocusInfo();

          // Runs after StoreCurrentFocusInfo because it starts from FocusedElement, which is the
          // LastFocusedCell just recorded.
          UpdateCellInternalFocus();
        }
      }
    }

    /// <summary>
    /// Next and Previous are rewritten to Right and Left and join the shared branch. The focused
    /// cell's own focus manager gets the first attempt, and a neighbouring cell is predicted only
    /// if it returns false. Up and Down reach the default branch and throw.
    /// </summary>
    public bool MoveFocus(FocusNavigationDirection direction) {
      using (DisableRowEventHandling()) {
        using (log4net.NDC.Push(Identifier)) {
          log.DebugLogMethod(direction);
          log.LogStackTrace(Level.Finest, 5, 1);
          switch (direction) {
            case FocusNavigationDirection.Next:
              direction = FocusNavigationDirection.Right;
              goto case FocusNavigationDirection.First;

            case FocusNavigationDirection.Previous:
              direction = FocusNavigationDirection.Left;
              goto case FocusNavigationDirection.First;

            case FocusNavigationDirection.First:
            case FocusNavigationDirection.Last:
            case FocusNavigationDirection.Left:
            case FocusNavigationDirection.Right:
              bool success = MoveInternalFocus(Keyboard.FocusedElement as FrameworkElement, direction);

              if (!success) {

                success = MoveFocus(Keyboard.FocusedElement as FrameworkElement, direction);

              }

              return success;

            default:
              throw new ArgumentException("Direction must be one of: Left, Right, Next or Previous");
          }
        }
      }
    }

    /// <summary>
    /// Focuses the cell containing element and records it. Returns false when element is null, lies
    /// in no cell, or the cell cannot take focus.
    /// </summary>
    public bool MoveFocusTo(FrameworkElement element, bool deferOnFailure) {
      using (DisableRowEventHandling()) {
        using (log4net.NDC.Push(Identifier)) {
          log.DebugFormat(new FrameworkElementFormatter(), "Moving focus to {0}", element);
          log.LogStackTrace(Level.Finest, 5, 1);

          var cell = GetContainingCell(element);

          if (MoveFocusToCell(cell)) {
            StoreCurrentFocusInfo();
            return true;
          }

          return false;
        }
      }
    }

    /// <summary>
    /// The last cell recorded for this grid. It can differ from the element holding keyboard focus,
    /// e.g. a TextBox inside that cell or something outside the grid.
    /// </summary>
    public FrameworkElement FocusedElement {
      get { return LastFocusedCell; }
    }

    public FrameworkElement GetEligibleFocusTarget(FrameworkElement hintElement) {
      return hintElement;
    }

    #endregion

    #region Protected members

    protected string Identifier { get; private set; }

    protected MgDataGrid ManagedGrid { get; private set; }

    protected DataGridCell LastFocusedCell { get; private set; }

    /// <summary>
    /// Moves the IsKeyboardFocusWithinChanged subscription from the old row to the new one, so only
    /// one row is watched at a time; assigning the same row again does nothing.
    /// </summary>
    protected MgDataGridRow CurrentRow {
      get { return currentRow; }
      set {
        if (currentRow != value) {
          if (currentRow != null) {
            UnregisterRowEvents(currentRow);
          }

          currentRow = value;

          if (currentRow != null) {
            RegisterRowEvents(currentRow);
          }
        }
      }
    }

    /// <summary>
    /// False while a suppresser from DisableRowEventHandling is alive; focus gains on the watched
    /// row are ignored then.
    /// </summary>
    protected bool IsHandlingRowEvents { get; private set; }

    /// <summary>
    /// Called with the current row by UpdateFocus and by the row focus handler, in both cases with
    /// row events disabled.
    /// </summary>
    protected abstract void MoveFocusToRow(DataGridRow row);

    protected abstract void StoreAdditionalFocusInfo();

    /// <summary>
    /// Left and Right first place the cursor on the reference cell and step once from it. First and
    /// Last step from the row's edge in Next or Previous order. If nothing lies ahead, the cursor
    /// is reset and stepped again, so Right from the last eligible cell wraps to the first. Returns
    /// null when there is no reference cell, when it is not among the accepted cells, or when the
    /// row has none.
    /// </summary>
    protected DataGridCell PredictNextCell(FrameworkElement referenceElement, FocusNavigationDirection direction) {
      log.DebugFormat(new FrameworkElementFormatter(), "Predicting focused element when moving {0} from {1}", direction, referenceElement);

      DataGridCell referenceCell = GetContainingCell(referenceElement);

      if (referenceCell == null) {
        return null;
      }

      var row = referenceCell.GetAncestor<DataGridRow>();

      var traversalDirection = direction;
      switch (direction) {
        case FocusNavigationDirection.First:
          traversalDirection = FocusNavigationDirection.Next;
          break;
        case FocusNavigationDirection.Last:
          traversalDirection = FocusNavigationDirection.Previous;
          break;
      }

      VisualTreeEnumerator cursor = VisualTreeHelpers.GetVisualTreeEnumerator(row, GetCellValidationPredicate(row), traversalDirection);

      if (direction == FocusNavigationDirection.Right || direction == FocusNavigationDirection.Left) {
        if (!cursor.MoveTo(v => v == referenceCell)) {
          log.Debug("Did not find the reference element in the row --> Cannot predic focus.");
          return null;
        }
      }

      if (!cursor.MoveNext()) {
        log.DebugFormat("Could not find a parkable control in the direction {0} --> Wrapping focus", direction);
        cursor.Reset();

        if (!cursor.MoveNext()) {
          log.Debug("Failed wrapping focus.");
          return null;
        }
      }

      log.DebugFormat("Found parkable element {0}", cursor.Current);
      return cursor.Current as DataGridCell;
    }

    /// <summary>
    /// Accepts visible DataGridCells whose nearest DataGridRow is referenceRow, which excludes
    /// cells of grids nested in the row. A non-focusable cell still passes when predicting focus
    /// rightward from it stays inside that cell, i.e. its content can take focus.
    /// </summary>
    private Predicate<Visual> GetCellValidationPredicate(DataGridRow referenceRow) {
      return visual => {
        log.LogMessage(Level.Finer, "Checking visual {0}", visual);

        var cell = visual as DataGridCell;

        if (cell == null)
        {
          log.LogMessage(Level.Finer, "   visual is not a DataGridCell --> not accepted.");
          return false;
        }
        if (!cell.IsVisible)
        {
          log.LogMessage(Level.Finer, "   The cell is not visible --> not accepted.");
          return false;
        }
        if (cell.GetAncestor<DataGridRow>() != referenceRow)
        {
          log.LogMessage(Level.Finer, "   The cell is not on the same row as the reference cell --> not accepted.");
          return false;
        }

        if (!cell.Focusable) {
          var innerElement = cell.PredictFocus(FocusNavigationDirection.Right);

          if (GetContainingCell(innerElement as FrameworkElement) != cell)
          {
            log.LogMessage(Level.Finer, "   The cell is not focusable and neither is its content --> not accepted.");
            return false;
          }
        }

        return true;
      };
    }

    #endregion

    #region Private members

    /// <summary>
    /// Predicts from the element now holding keyboard focus; the new cell is recorded only if
    /// focusing it succeeded.
    /// </summary>
    private bool MoveFocus(FrameworkElement fromElement, FocusNavigationDirection direction) {
      log.DebugLogMethod(direction);

      var cell = this.PredictNextCell(Keyboard.FocusedElement as FrameworkElement, direction);

      bool moveSuccess = false;

      if (cell != null) {
        moveSuccess = MoveFocusToCell(cell);
      }

      if (moveSuccess) {
        StoreCurrentFocusInfo();
        log.DebugFormat("Focus was successfully moved to {0}", Keyboard.FocusedElement);
      }
      else {
        log.Debug("Focus was not moved.");
      }

      return moveSuccess;
    }

    /// <summary>
    /// Lets a cell with its own focus manager move focus within its content. Returns false when the
    /// element is in no cell or the cell has no manager.
    /// </summary>
    private bool MoveInternalFocus(FrameworkElement fromElement, FocusNavigationDirection direction) {
      var cell = GetContainingCell(fromElement);

      if (cell != null) {
        var cellFocusManager = MgDataGrid.GetCellFocusManager(cell);

        if (cellFocusManager != null) {
          return cellFocusManager.MoveFocus(direction);
        }
      }

      return false;
    }

    private void grid_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
      StoreCurrentFocusInfo();
    }

    /// <summary>
    /// Records the focused cell only when it is new and its nearest DataGrid is ManagedGrid. Focus
    /// outside any cell, or in a nested grid, leaves LastFocusedCell unchanged, because owningGrid
    /// is then null or another grid.
    /// </summary>
    private void StoreCurrentFocusInfo() {
      var cell = GetContainingCell(Keyboard.FocusedElement as FrameworkElement);

      DataGrid owningGrid = null;
      if (cell != null) {
        owningGrid = cell.GetAncestor<DataGrid>();
      }

      if (LastFocusedCell != cell && owningGrid == ManagedGrid) {
        LastFocusedCell = cell;
        StoreAdditionalFocusInfo();
      }
    }

    /// <summary>
    /// Tries the element itself, then its nearest visual ancestor cell, then its nearest logical
    /// ancestor cell; null input gives null.
    /// </summary>
    protected DataGridCell GetContainingCell(FrameworkElement element) {
      if (element == null) {
        return null;
      }

      var cell = element as DataGridCell;

      if (cell == null) {
        cell = element.GetAncestor<DataGridCell>();
      }

      if (cell == null) {
        cell = element.GetLogicalAncestor<DataGridCell>();
      }

      return cell;
    }

    #endregion

    #region Implementation

    #region Row events

    private void RegisterRowEvents(DataGridRow row) {
      row.IsKeyboardFocusWithinChanged += row_IsKeyboardFocusWithinChanged;
    }

    private void UnregisterRowEvents(DataGridRow row) {
      row.IsKeyboardFocusWithinChanged -= row_IsKeyboardFocusWithinChanged;
    }

    /// <summary>
    /// Acts only on focus gains while handling is enabled, i.e. gains not caused by this manager's
    /// own calls. If focus is on a cell, the subclass re-places it through MoveFocusToRow and the
    /// result is recorded. Focus losses are only logged.
    /// </summary>
    private void row_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e) {
      bool isFocused = (bool)e.NewValue;

      log.DebugFormat("Row {0} *** {1} *** keyboard focus.", sender.GetHashCode(), isFocused ? "GOT" : "LOST");

      if (IsHandlingRowEvents && isFocused) {
        using (log4net.NDC.Push(Identifier)) {
          log.DebugFormat("Got focus on row {0} in {1}. Original source is {2}", sender, Identifier, Keyboard.FocusedElement);

          var element = Keyboard.FocusedElement as FrameworkElement;

          DataGridCell cell = GetContainingCell(element);

          if (cell != null) {
            using (DisableRowEventHandling()) {
              MoveFocusToRow(CurrentRow);
              StoreCurrentFocusInfo();
            }
          }
        }
      }
    }

    public override string ToString() {
      return Identifier;
    }

    #endregion

    #region Row focus logic

    private MgDataGridRow currentRow;

    /// <summary>
    /// Returns true at once if focus is already inside the cell. Otherwise a focusable cell is
    /// focused directly; failing that, the cell is asked to move focus rightward, which can put
    /// focus on its content. Null gives false.
    /// </summary>
    protected bool MoveFocusToCell(DataGridCell cell) {
      log.DebugFormat(new FrameworkElementFormatter(), "Moving focus to cell {0}", cell);

      if (cell == null) {
        return false;
      }

      // The guard skips the three diagnostics unless Finer logging is enabled.
      if (log.Logger.IsEnabledFor(Level.Finer)) {
        using (LoggingExtensions.Indent()) {
          log.LogMessage(Level.Finer, "Cell.Focusable = {0}", cell.Focusable);
          log.LogMessage(Level.Finer, "Cell.IsVisible = {0} {1}", cell.IsVisible, cell.IsVisible ? "" : string.Format("(Visibility = {0})", cell.Visibility));
          log.LogMessage(Level.Finer, "Cell.Enabled = {0}", cell.IsEnabled);
        }
      }

      bool isCellFocused = cell == GetContainingCell(Keyboard.FocusedElement as FrameworkElement);

      if (!isCellFocused) {
        if (cell.Focusable) {
          isCellFocused = cell.Focus();
        }

        if (!isCellFocused) {
          isCellFocused = cell.MoveFocus(new TraversalRequest(FocusNavigationDirection.Right));
        }
      }

      if (isCellFocused) {
        log.DebugFormat("Focus is on cell {0}", cell);
      } else {
        log.DebugFormat("Could not move focus to cell {0}", cell);
      }

      return isCellFocused;
    }

    /// <summary>
    /// Acts only when the row is in edit, the cell is editing and the cell has no focus manager of
    /// its own. In that case the first visible, focusable control in the cell gets focus.
    /// </summary>
    private void UpdateCellInternalFocus() {
      DataGridCell cell = GetContainingCell(FocusedElement);

      if (cell == null) {
        return;
      }

      if (MgDataGrid.GetCellFocusManager(cell) == null && CurrentRow != null && CurrentRow.IsInEdit && cell.IsEditing) {
        log.Debug("The row is in edit --> Moving the focus to the first element withing the cell.");
        var cursor = VisualTreeHelpers.GetVisualTreeEnumerator(cell, GetIsParkableCellContentPredicate(), FocusNavigationDirection.Next);

        if (cursor.MoveNext()) {
          log.DebugFormat("Cell content is {0}", cursor.Current);
          (cursor.Current as Control).Focus();
        }
        log.DebugFormat("Current focus is on {0}", Keyboard.FocusedElement);
      }
    }

    /// <summary>
    /// Excludes DataGridCell, so the search rooted at the cell never returns the cell itself or a
    /// nested cell.
    /// </summary>
    private Predicate<Visual> GetIsParkableCellContentPredicate() {
      return v => {
        log.LogMessage(Level.Finer, "Inspecting {0}:", v);

        if (!(v is Control)) {
          log.LogMessage(Level.Finer, "   Not a IInputElement");
          return false;
        }

        if (v is DataGridCell) {
          log.LogMessage(Level.Finer, "   Is DataGridCell.");
          return false;
        }

        if (!((IInputElement)v).Focusable) {
          log.LogMessage(Level.Finer, "   Is not focusable.");
          return false;
        }

        if (v is FrameworkElement && !((FrameworkElement)v).IsVisible) {
          log.LogMessage(Level.Finer, "   Is not visible.");
          return false;
        }

        log.LogMessage(Level.Finer, "  Is parkable content.");
        return true;
      };
    }

    /// <summary>
    /// Turns IsHandlingRowEvents off when created and back on when disposed; callers hold it in a
    /// using block.
    /// </summary>
    private class RowEventHandlingSuppresser : IDisposable {
      private DataGridRowFocusManagerBase focusManager;

      public RowEventHandlingSuppresser(DataGridRowFocusManagerBase focusManager) {
        this.focusManager = focusManager;
        focusManager.IsHandlingRowEvents = false;
      }

      public void Dispose() {
        focusManager.IsHandlingRowEvents = true;
      }
    }

    private IDisposable DisableRowEventHandling() {
      return new RowEventHandlingSuppresser(this);
    }

    #endregion

    #endregion

    #region Member variables (static and instance)

    private static log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion
  }
}
