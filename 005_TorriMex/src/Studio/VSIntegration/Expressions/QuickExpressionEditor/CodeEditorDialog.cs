/*
 * Borderless, non-resizable WPF window that hosts a line-mode code editor at a given screen
 * rectangle, so an expression can be entered quickly for a task. On close, non-blank text is
 * matched against the task's existing expressions through StudioDllWrapper; if there is no match,
 * the text is added as a new last expression. The resulting Isn and validity are exposed for the
 * caller after ShowQuickExpressionDialog returns. A hook must be registered through
 * RegisterShowDialogHook before construction, because the constructor calls SetupHook on it and
 * OnClosed disposes the object it returns.
 */
using Expression = TorriMex.Studio.Program.Expressions.Expression;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using Studio.VSIntegration.CommandHandling;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Common.VisualStudio.Controls;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Program.Expressions.QuickExpression;
using TorriMex.Studio.Project;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils.Converters;

namespace Studio.VSIntegration.Expressions.QuickExpressionEditor
{
  public class CodeEditorDialog : Window, IQuickExpressionDialog, ICommandHandler, IDisposable
  {
    private CodeEditor codeEditor;
    private Task task;
    /// <summary>
    /// Static, so it is shared by every dialog; if it is null, the constructor throws a
    /// NullReferenceException.
    /// </summary>
    private static HookBase showDialogHook;
    private IDisposable hookObject;
    private LineModeCodeEditorKeyboardFilter lineModeKeyboardFilter;

    public int NewExpressionIsn { get; private set; }

    public bool IsNewExpressionValid { get; private set; }

    /// <summary>
    /// Returns the previously registered hook so the caller can put it back later.
    /// </summary>
    public static HookBase RegisterShowDialogHook(HookBase newShowDialogHook)
    {
      HookBase oldRegisteredHook = showDialogHook;
      showDialogHook = newShowDialogHook;

      return oldRegisteredHook;
    }

    public CodeEditorDialog(IntPtr owner, Task task, Rectangle rect)
    {
      this.task = task;

      // always assume that the expression is valid - unless the dialog is canceled
      IsNewExpressionValid = true;

      // should be called before binding
      InitWindow(owner);
      // IsNewExpressionValid stays true for blank text, because OnClosed sets it only when there
      // is text.
      InitWindowLocation(rect);
      InitCodeEditor();

      // The object returned here is disposed in OnClosed.
      hookObject = showDialogHook.SetupHook(this);
      this.IsKeyboardFocusWithinChanged += CodeEditorDialog_IsKeyboardFocusWithinChanged;
      Loaded += CodeEditorDialog_Loaded;
      CommandBindings.Add(new CommandBinding(CommonCommands.HelpCommand, ExecuteHelp, CanExecuteHelp));
    }

    private void CodeEditorDialog_Loaded(object sender, RoutedEventArgs e)
    {
      Loaded -= CodeEditorDialog_Loaded;
      var helper = new System.Windows.Interop.WindowInteropHelper(this);
      // The native handle exists only once the window is loaded; OnClosed resets it to
      // IntPtr.Zero.
      MainWindowHelper.CodeEditorDialogHandle = helper.Handle;
    }

    private void InitWindow(IntPtr owner)
    {
      ShowInTaskbar = false;
      ResizeMode = ResizeMode.NoResize;

      var helper = new System.Windows.Interop.WindowInteropHelper(this);
      // The owner is a raw Win32 handle rather than a WPF Window, so it is set through
      // WindowInteropHelper.
      helper.Owner = owner;

      this.WindowStyle = WindowStyle.None;
      BorderThickness = new Thickness(1);
    }

    private void InitWindowLocation(Rectangle rect)
    {
      Left = rect.X;
      Top = rect.Y;

      Width = rect.Width;
      Height = rect.Height;
    }

    private void InitCodeEditor()
    {
      codeEditor = new CodeEditor(TextObjectsProvider.GetWideTextObjectsManager());
      codeEditor.ContentTypeName = "Magic Expression";
      codeEditor.Focusable = true;
      codeEditor.WordWrapStyle = Microsoft.VisualStudio.Text.Editor.WordWrapStyles.VisibleGlyphs;
      codeEditor.IsHorizontalScrollBarVisible = false;
      codeEditor.IsVerticalScrollBarVisible = false;
      codeEditor.IsZoomControlVisible = false;
      // Input is limited to 2048 characters.
      codeEditor.MaxLength = 2048;
      lineModeKeyboardFilter = new LineModeCodeEditorKeyboardFilter(true, null);
      codeEditor.CommandFilters.Add(lineModeKeyboardFilter);
      Content = codeEditor;
    }

    private void CodeEditorDialog_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // Any change of keyboard focus within the window sends focus back into the editor.
      codeEditor.SetFocus();
    }

    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
      base.OnPreviewKeyDown(e);

      switch (e.Key)
      {
        case Key.Return:
        case Key.Escape:
          {
            // Return and Escape both close the dialog without clearing the text, so either key
            // lets OnClosed commit it; while a menu is open, capturing and releasing the mouse
            // only dismisses the menu.
            if (InputManager.Current.IsInMenuMode)
            {
              // close the current menu
              CaptureMouse();
              ReleaseMouseCapture();
            }
            else
            {
              Close();
            }
            e.Handled = true;
            return;
          }
      }
    }

    protected override void OnClosed(EventArgs e)
    {
      string text = codeEditor.Text;

      // Whitespace-only text creates nothing. An existing match is reused, so the same expression
      // is not added twice.
      if (text.Trim().Length > 0)
      {
        Expression existingExpression = FindExistingExpression(text);

        if (existingExpression == null)
        {
          existingExpression = AddNewExpression(text);
        }

        NewExpressionIsn = existingExpression.Isn;
        this.IsNewExpressionValid = existingExpression.ErrorMessage == null;
      }

      this.hookObject.Dispose();

      base.OnClosed(e);
      MainWindowHelper.CodeEditorDialogHandle = IntPtr.Zero;

      // unregister any events we registered in the constructor
      this.IsKeyboardFocusWithinChanged -= CodeEditorDialog_IsKeyboardFocusWithinChanged;
    }

    private void OnCancel()
    {
      // Clearing the text makes OnClosed skip creating an expression; the close itself is queued
      // at Input priority.
      codeEditor.Text = string.Empty;

      // close should be called with "BeginInvoke" to get the correct next focused element
      this.Dispatcher.BeginInvoke(new Action(() => { Close(); }), System.Windows.Threading.DispatcherPriority.Input); 
    }

    private void OnHelp()
    {
      int caretPosition = codeEditor.GetCaretStartPosition();
      string expressionText = codeEditor.Text;

      CallOpenHelpWindow(expressionText, caretPosition);
    }

    private Expression AddNewExpression(string text)
    {
      var expressionsManager = new ExpressionsManager(this.task);

      var viewModel = new MultipleElementManagerViewModel(
          expressionsManager,
          new ExpressionHierarchyBuilder(expressionsManager));

      // move the view model to the end of the collection
      viewModel.MoveCurrentToLast();

      // The new line goes after the last item, because the view model was moved to the end first;
      // its text is set and then committed.
      var expression = (Expression)viewModel.CreateLine(InsertLocation.AfterCurrentItem, null);
      expression.ShortFormat = text;
      expressionsManager.CommitChanges(expression);

      return expression;
    }

    private Expression FindExistingExpression(string text)
    {
      int existingExpressionIndex = StudioDllWrapper.Instance.FindExistingExpression(
          this.task.ExpressionsCollection.Handle, text);

      // The native result is one-based, and zero or less means no match; for example, 3 maps to
      // Items[2].
      if (existingExpressionIndex <= 0)
        return null;

      return (Expression)this.task.ExpressionsCollection.Items[existingExpressionIndex - 1];
    }

    private void CanExecuteHelp(object sender, CanExecuteRoutedEventArgs args)
    {
      args.CanExecute = true;
      args.Handled = true;
    }

    private void ExecuteHelp(object sender, ExecutedRoutedEventArgs args)
    {
      string expression = args.Parameter as string;

      if (expression != null)
      {
        // The position is the index of the last character, so an empty string gives -1.
        CallOpenHelpWindow(expression, expression.Length - 1);
      }
    }

    private void CallOpenHelpWindow(string str, int position)
    {
      IntPtr intPtr = IntPtr.Zero;
     
      if (str != null)
      {
        // The text is copied into unmanaged UTF-16 memory and freed after the call; a null string
        // passes IntPtr.Zero.
        intPtr = Marshal.StringToCoTaskMemUni(str);
      }

      // Always discard context in code-editor dialog
      StudioDllWrapper.Instance.OpenHelpWindow(this.task.ExpressionsCollection.Handle, 0, position, false, intPtr);

      if (intPtr != IntPtr.Zero)
      {
        Marshal.FreeCoTaskMem(intPtr);
      }
    }

    #region IQuickExpressionDialog Members
    public void ShowQuickExpressionDialog()
    {
      // Modal: this returns only once the dialog has closed, after which NewExpressionIsn and
      // IsNewExpressionValid are set.
      this.ShowDialog();
    }
    #endregion

    #region ICommandHandler Members
    public void HandleCommand(CommandType command)
    {
      switch (command.ID)
      {
        case StudioCommand.Cancel:
          OnCancel();
          return;
        case StudioCommand.Help:
          OnHelp();
          return;
      }
    }

    public bool CanExec(CommandType command, IUIContext context)
    {
      StudioCommand studioCommand = command.ID;

      // Only Cancel and Help are enabled, although every command reports itself as visible.
      if (studioCommand == StudioCommand.Cancel || studioCommand == StudioCommand.Help)
        return true;

      return false;
    }

    public bool IsCommandVisible(CommandType command)
    {
      return true;
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      // Disposes only the hosted editor.
      this.codeEditor.Dispose();
    }
    #endregion
  }
}
