using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;
using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls
{
  /// <summary>
  /// Attached behaviour for DataGrid. With Apply set to true, focus moves into a cell's editing
  /// control when the cell is prepared for edit or when an editing cell gains keyboard focus. One
  /// shared instance holds the handlers, so no per-grid state is kept.
  /// </summary>
  public class DataGridFocusManager
  {
    #region Instance pseudo-constructor
    private DataGridFocusManager()
    { }
    #endregion

    #region Public members

    public static DataGridFocusManager Instance
    {
      get { return instance; }
    }

    public static readonly DependencyProperty ApplyProperty =
      DependencyProperty.RegisterAttached("Apply",
                                          typeof(bool),
                                          typeof(DataGridFocusManager),
                                          new UIPropertyMetadata(false,
                                                                 OnApplyChanged));



    public static bool GetApply(DependencyObject obj)
    {
      return (bool)obj.GetValue(ApplyProperty);
    }

    public static void SetApply(DependencyObject obj, bool value)
    {
      obj.SetValue(ApplyProperty, value);
    }
    #endregion

    #region Implementation

    /// <summary>
    /// On anything other than a DataGrid this does nothing, because the cast yields null and
    /// Register/UnregisterEvents ignore null.
    /// </summary>
    private static void OnApplyChanged(DependencyObject obj, 
                                         DependencyPropertyChangedEventArgs changeArgs)
    {
      if (changeArgs.NewValue != changeArgs.OldValue)
      {
        // Attaching or detaching.
        if ((bool)changeArgs.NewValue)
        {
          Instance.RegisterEvents(obj as DataGrid);
        }
        else
        {
          Instance.UnregisterEvents(obj as DataGrid);
        }
      }
    }

    /// <summary>
    /// Reacts only when the cell itself is the focus target. Focus landing on content inside the
    /// cell is left alone.
    /// </summary>
    private void dataGrid_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
    {
      var cell = e.OriginalSource as DataGridCell;
      
      if (cell != null && cell.IsEditing) {
        SetFocusOnContent(cell);
      }
    }

    private void PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
    {
      log.DebugFormat("PreparingCellForEdit sender:{0} column:{1} row:{2} editingElement:{3}",
        sender, e.Column, e.Row, e.EditingElement);

      // Since the rows are highlited based on whether or not they have the keyboard focus,
      // we move it to a control in the cell.
      var cell = e.EditingElement.GetAncestor<DataGridCell>();

      if (cell != null)
      {
        SetFocusOnContent(cell);
      }
    }

    private void RegisterEvents(DataGrid dataGrid)
    {
      if (dataGrid != null)
      {
        dataGrid.PreparingCellForEdit += PreparingCellForEdit;
        dataGrid.GotKeyboardFocus += dataGrid_GotKeyboardFocus;
      }
    }

    /// <summary>
    /// Focuses the control returned by UIUtils.GetFirstParkableControl, and does nothing when there
    /// is none. A control flagged with TemplateFocusManager MoveFocusToInnerElement is searched in
    /// turn instead of being focused. This repeats until an unflagged control is reached.
    /// </summary>
    private void SetFocusOnContent(Control cell)
    {
      var innerControl = UIUtils.GetFirstParkableControl(cell);

      if (innerControl != null)
      {
        if (TemplateFocusManager.GetMoveFocusToInnerElement(innerControl))
        {
          // The inner control itself indicates that it should gets the current focus --> it probably is the host of another franeid content
          // We let it find its own content control --> resurse until there is no control with that property set to true

          SetFocusOnContent(innerControl);

          return;
        }

        bool focusSuccess;

        if (innerControl is ComboBox && ((ComboBox)innerControl).IsEditable) {
          // Editable combobox must be treated differently. If we Focus it, it locks checking if its text is valid, so we do not want that.
          // We want to goto its contained TextBox and select it, quite a convoluted route...
          log.Debug("Focusing on editable combobox");
          focusSuccess = innerControl.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
        }
        else {
          log.Debug("Focusing on " + innerControl.GetType().Name);
          focusSuccess = innerControl.Focus();
        }

        if (focusSuccess)
        {
          log.Debug("Focus was successfully moved to: " + Keyboard.FocusedElement);
        }
        else
        {
          log.Debug("Failed moving focus.");
        }
      }
    }


    private void UnregisterEvents(DataGrid dataGrid)
    {
      if (dataGrid != null)
      {
        dataGrid.PreparingCellForEdit -= PreparingCellForEdit;
        dataGrid.GotKeyboardFocus -= dataGrid_GotKeyboardFocus;
      }
    }
    #endregion

    #region Member variables (static and instance
    private static log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private static readonly DataGridFocusManager instance = new DataGridFocusManager();
    #endregion
  }
}
