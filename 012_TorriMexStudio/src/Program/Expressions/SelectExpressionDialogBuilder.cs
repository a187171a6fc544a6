/*
 * Collects the arguments for an expression selection dialog and, in Build, hands them to
 * ExpressionEditorDialogBuilder and wraps the resulting window in a SelectExpressionDialog. The
 * object-taking constructor fills defaults, while the full constructor chooses the owner window.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using System;

namespace TorriMex.Studio.Program.Expressions
{
    public class SelectExpressionDialogBuilder
    {
        Task task;
        int brkIsn;
        int displayIndex; 
        IntPtr ownerWindowHandle;
        bool forceSaveChanges;

        /// <summary>
        /// If the object is not a Task, task ends up null; brkIsn becomes 0, the owner is the main
        /// window and forceSaveChanges stays false.
        /// </summary>
        public SelectExpressionDialogBuilder(int displayIndex, object o)
        {
            task = o as Task;
            brkIsn = 0;
            this.displayIndex = displayIndex;
            ownerWindowHandle = (IntPtr)TorriMex.Studio.Project.ProjectManager.VsMainWindow;
        }

        public SelectExpressionDialogBuilder(int displayIndex, Task task, int brkIsn, IntPtr ownerWindowHandle, bool forceSaveChanges)
        {
            this.task = task;
            this.brkIsn = brkIsn;
            this.displayIndex = displayIndex;

            // While an integration dialog is open, the new dialog is owned by that dialog instead
            // of the given window.
            if (Project.MainWindowHelper.IsIntegrationDialogOpended)
                this.ownerWindowHandle = Project.MainWindowHelper.HWNDIntegrationDialogOpended;
            else
                this.ownerWindowHandle = ownerWindowHandle;

            this.forceSaveChanges = forceSaveChanges;

        }

        public ISelectionDialog Build()
        {
            return (new SelectExpressionDialog(new ExpressionEditorDialogBuilder().Build(displayIndex, task, brkIsn, ownerWindowHandle, forceSaveChanges), task));
        }
    }
}
