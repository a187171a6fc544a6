/*
 * Implements IQuickExpressionDialogBuilder by creating a CodeEditorDialog that is owned by the
 * given native window handle, bound to the task and placed at the given screen rectangle.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using TorriMex.Studio.Program.Expressions.QuickExpression;

namespace Studio.VSIntegration.Expressions.QuickExpressionEditor
{
  internal class QuickExpressionDialogBuilder : IQuickExpressionDialogBuilder
  {
    #region IQuickExpressionDialogBuilder Members

    public IQuickExpressionDialog Build(IntPtr parentHandle, TorriMex.Studio.Program.Task task, Rectangle rect)
    {
      return new CodeEditorDialog(parentHandle, task, rect);
    }

    #endregion
  }
}
