using System.Drawing;

namespace TorriMex.Studio.Program.Expressions.QuickExpression
{
  /// <summary>
  /// Interface for quick Expression dialog - create and show it
  /// </summary>
  public interface IQuickExpressionDialog
  {
    /// <returns>ISN of the newly created Expression</returns>
    int NewExpressionIsn { get; }
    void ShowQuickExpressionDialog();
    bool IsNewExpressionValid { get;  }
  }

  /// <summary>
  /// Interface for quick Expression creation dialog
  /// </summary>
  public interface IQuickExpressionDialogBuilder
  {
    /// <summary>
    /// parentHandle is a raw window handle, so the dialog can be owned by a window that is not a
    /// Windows Forms control; rect is passed as given.
    /// </summary>
    IQuickExpressionDialog Build(System.IntPtr parentHandle, Task task, Rectangle rect);
  }
}
