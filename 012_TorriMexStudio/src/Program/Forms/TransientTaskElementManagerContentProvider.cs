/*
 * A revertible dialog content provider wraps another provider and an element manager whose edits
 * are applied only on commit. When state is saved, the task's dirty flag is recorded. On commit, a
 * flag is set and the commit callback runs. On rollback, the recorded dirty flag is restored and
 * the rollback callback runs. After a commit, ExecuteCommand reports an OK-close result as
 * OKAfterCommit.
 */
namespace TorriMex.Studio.Program.Forms
{
    using System.Windows.Input;
    using Common.Forms;

    using Studio.DataElement;
    using Studio.Forms.Dialog;

    internal class TransientTaskElementManagerContentProvider : RevertibleDialogContentProvider
    {
        #region Fields

        /// <summary>
        /// Set by CommitStateChanges and never cleared in this class.
        /// </summary>
        private bool changesCommitted;
        private MultipleElementManager elementManager;
        private Task task;
        /// <summary>
        /// The task's dirty flag as captured by SaveCurrentState, used to undo dirtiness on
        /// rollback; it is false if no state was saved.
        /// </summary>
        private bool taskWasDirty;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TransientTaskElementManagerContentProvider"/> class.
        /// </summary>
        /// <param name="task">The current task.</param>
        /// <param name="elementManager">The transient element manager to commit changes to.</param>
        /// <param name="wrappedContentProvider">The wrapped content provider.</param>
        public TransientTaskElementManagerContentProvider(Task task, MultipleElementManager elementManager, IDialogContentProvider wrappedContentProvider)
            : base(wrappedContentProvider)
        {
            this.task = task;
            this.elementManager = elementManager;
        }

        #endregion

        #region Properties

        public System.Action<Task, MultipleElementManager> CommitChangesCallback { get; set; }

        public System.Action<Task, MultipleElementManager> RollbackChangesCallback { get; set; }

        /// <summary>
        /// Modification is judged by the element manager's dirty flag, not by the task's.
        /// </summary>
        protected override bool ContentWasModified
        {
            get { return this.elementManager.IsDirty; }
        }

        #endregion

        #region Methods

        public override CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            CommandResult resultBeforeCommitting = base.ExecuteCommand(d, cmd);
            // Only OKCommitClose is rewritten, and only once a commit has run; every other result
            // passes through unchanged.
            if (this.changesCommitted && resultBeforeCommitting == CommandResult.OKCommitClose)
            {
                resultBeforeCommitting = CommandResult.OKAfterCommit;
            }

            return resultBeforeCommitting;
        }

        protected override void CommitStateChanges()
        {
            this.changesCommitted = true;
            // The callback is optional, and the changes-committed flag is set even when no
            // callback is assigned.
            if (this.CommitChangesCallback != null)
            {
                this.CommitChangesCallback(this.task, this.elementManager);
            }
        }

        protected override void EnsureStateConsistency()
        {
        }

        protected override void RollbackStateChanges()
        {
            // The dirty flag is restored before the callback runs, so the callback sees the task's
            // pre-dialog dirty state.
            this.task.IsDirty = this.taskWasDirty;
            if (this.RollbackChangesCallback != null)
            {
                this.RollbackChangesCallback(this.task, this.elementManager);
            }
        }

        protected override void SaveCurrentState()
        {
            this.taskWasDirty = this.task.IsDirty;
        }

        #endregion
    }
}
