/*
 * Dialog content provider around a PlacementEditor that gates the Accept command on the editor's
 * validation and keeps a committed edit from being reported as a cancel.
 */
using System.Windows.Input;
using TorriMex.Studio.Forms.Dialog;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;

namespace TorriMex.Studio.Program
{
    internal class PlacementEditorContentProvider : RevertibleDialogContentProvider
    {
        private bool changesCommitted;

        protected override bool ContentWasModified
        {
            get { return ((PlacementEditor)ContentPresenter).ValueWasChanged; }
        }

        public PlacementEditorContentProvider(IDialogContentProvider wrappedContentProvider)
            : base(wrappedContentProvider)
        {
        }

        public override bool CanExecuteCommand(ICommand cmd)
        {
            // In editable mode Accept is enabled only while AreValuesValid holds; read-only mode
            // and other commands defer to the base.
            if (((PlacementEditor)ContentPresenter).IsInReadOnlyMode == false && cmd == CommonCommands.AcceptCommand)
                return ((PlacementEditor)ContentPresenter).AreValuesValid();
            
            return base.CanExecuteCommand(cmd);
        }

        public override CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            var result = base.ExecuteCommand(d, cmd);

            // Once CommitStateChanges has run, a Cancel result from the base is turned into
            // Normal.
            if (changesCommitted && result == CommandResult.Cancel)
                result = CommandResult.Normal;
            
            return result;
        }

        /// <summary>
        /// Saving, rollback and consistency checks do nothing; only commit records state.
        /// </summary>
        protected override void SaveCurrentState()
        {
        }

        protected override void RollbackStateChanges()
        {
        }

        protected override void EnsureStateConsistency()
        {
        }

        protected override void CommitStateChanges()
        {
            changesCommitted = true;
        }
    }
}
