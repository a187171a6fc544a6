/*
 * Wraps a prepared dialog window that lists expressions, and turns the chosen expression into a
 * display index through a reference created on the owning task.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Expressions;

namespace TorriMex.Studio.Program.Forms
{
    public class SelectExpressionDialog : ISelectionDialog, System.IDisposable
    {
        private DialogWindow dialogWindow;
        private Task task;

        public SelectExpressionDialog(DialogWindow dialogWindow, Task task)
        {
            this.dialogWindow = dialogWindow;
            this.task = task;
        }

        public object SelectedItem
        {
            get
            {
                IDialogContentProvider presenter = dialogWindow.DataContext as IDialogContentProvider;
                if (presenter.Data != null)
                {
                    Expression selectedItem = presenter.Data as Expression;
                    // A new expression reference from the task is pointed at the chosen
                    // expression's Isn, and its DisplayIndex is returned; with no selection the
                    // result is null.
                    DataElement.DataElementReference reference = task.CreateExpressionReference();
                    reference.ReferencedElementKey = selectedItem.Isn;
                    return reference.DisplayIndex;
                }
                return null;
            }
        }

        public System.Nullable<bool> ShowDialog()
        {
            return dialogWindow.ShowDialog();
        }

        /// <summary>
        /// Disposes the window's DataContext, so the content provider is released together with
        /// this dialog.
        /// </summary>
        public void Dispose()
        {
            (this.dialogWindow.DataContext as System.IDisposable).Dispose();
        }
    }
}
