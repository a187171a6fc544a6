/*
 * Commits the current edit through the base task-element provider when the expression editor
 * dialog closes, and uses the commit result to decide whether the dialog may close.
 */
using System;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Program.Expressions
{
    class ExpressionEditorDialogContentProvider : TaskElementDialogContentProvider
    {
        public ExpressionEditorDialogContentProvider(IDialogContentProvider contentProvider,
            Task task, Action<Task> invalidate, bool addCreateButton, bool forceSaveChanges)
            : base(contentProvider, task, invalidate, addCreateButton, forceSaveChanges)
        {
        }

        protected override void CancelEdit(ref bool canClose)
        {
            bool commitOperationFailed, newItemStateRolledBack;
            // Only an apply-changes close asks the commit to resume editing afterwards.
            bool resumeEdit = closeDialogType == CloseDialogType.ApplyChanges;
            CommitCurrentEdit(resumeEdit, false, out commitOperationFailed, out newItemStateRolledBack);
            // The dialog can close after a successful commit, after a failed commit whose new item
            // was rolled back, or on an apply-changes close; a failed cancel commit with no
            // rollback keeps it open.
            canClose = !commitOperationFailed || newItemStateRolledBack || resumeEdit;
        }
    }
}
