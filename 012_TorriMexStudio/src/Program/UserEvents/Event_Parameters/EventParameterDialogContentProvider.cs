/*
 * Wraps a dialog content provider so that, once changes have been committed, a command that would
 * close the dialog returns Pass instead.
 */
using System;
using System.Threading.Tasks;
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Program.UserEvents.Event_Parameters
{
    class EventParameterDialogContentProvider : Forms.TaskElementDialogContentProvider
    {
        /// <summary>
        /// Set when CommitStateChanges runs and never reset, so every later Close result is turned
        /// into Pass.
        /// </summary>
        bool IsChangesCommitted = false;

        public EventParameterDialogContentProvider(IDialogContentProvider contentProvider, Studio.Program.Task task, Action<Task> invalidate) : base(contentProvider, task, invalidate)
        {

        }

        protected override void CommitStateChanges()
        {
            IsChangesCommitted = true;
            base.CommitStateChanges();
        }

        public override CommandResult ExecuteCommand(DialogWindow d, System.Windows.Input.ICommand cmd)
        {
            CommandResult result = base.ExecuteCommand(d, cmd);

            // Only Close is rewritten, and other results pass through unchanged. Before any
            // commit, Close still closes the dialog.
            if(IsChangesCommitted == true && result == CommandResult.Close)
            {
                result = CommandResult.Pass;
            }
            return result;
        }
        
    }
}
