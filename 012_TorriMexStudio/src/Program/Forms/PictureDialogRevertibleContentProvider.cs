using System.Windows.Input;
using TorriMex.Common.Forms;
using TorriMex.Studio.Picture;

namespace TorriMex.Studio.Program.Forms
{
    /// <summary>
    /// Includes the extra logic for revert the dialog.
    /// </summary>
    public class PictureDialogRevertibleContentProvider : TorriMex.Studio.Forms.Dialog.RevertibleDialogContentProvider
    {
        #region Variables

        /// <summary>
        /// Is true if the the content provider has committed the changes.
        /// </summary>
        private bool changesCommitted;

        /// <summary>
        /// Picture text at construction, compared later to detect changes.
        /// </summary>
        private string oldPicture;
        #endregion

        #region CTOR
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="wrappedProvider">The wrapped IDialog content provider.</param>
        public PictureDialogRevertibleContentProvider(IDialogContentProvider wrappedProvider)
            :
            base(wrappedProvider)
        {
            // ContentPresenter must be a PictureEditor, or this cast throws.
            PictureEditor pictureEditor = (PictureEditor)ContentPresenter;
            oldPicture = pictureEditor.PictData.Picture;
        }
        #endregion

        #region Methods
        #region overrided Content changes parameter mechanizem
        /// <summary>
        /// Return true if the user did some changes that we need to know if the dialog was canceled.
        /// </summary>
        protected override bool ContentWasModified
        {
            get
            {
                PictureEditor pictureEditor = (PictureEditor)ContentPresenter;
                // Any key press counts as a change, even if the text is back to its starting
                // value.
                if (!pictureEditor.PictData.Picture.Equals(oldPicture) || KeyDownWasPressed)
                    return true;
                return false;
            }
        }
        #endregion

        #region overrided Execute handler mechanizem
        /// <summary>
        /// execute the command. intercept and track changes
        /// </summary>
        /// <param name="d">the <see cref="DialogWindow">Dialog Window</see> that invoked the command.</param>
        /// <param name="cmd">the command to execute.</param>
        /// <returns>the result of the command's execution.</returns>
        public override CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            // The base runs first; only its result is rewritten below.
            CommandResult executeResult = base.ExecuteCommand(d, cmd);

            //  if the execution result is cancel but we committed changes to FormData then we should return ok.
            // only cancel should do RollbackStateChanges();
            if (changesCommitted && executeResult == CommandResult.CancelWasExecuted)
                executeResult = CommandResult.AcceptWasExecuted;
            return executeResult;
        }
        #endregion


        protected override void CommitStateChanges()
        {        
            // Only records that a commit happened. The picture itself stays in the editor's
            // PictData.
            changesCommitted = true;
        }

        /// <summary>
        /// Assures that the loosely coupled data (or the European data) is in sync.
        /// can be overriden for specific use if needed.
        /// </summary>
        protected override void EnsureStateConsistency()
        {
        }

        /// <summary>
        /// Rollback restores nothing. oldPicture serves only the ContentWasModified check.
        /// </summary>
        protected override void RollbackStateChanges()
        {            
        }

        protected override void SaveCurrentState()
        {
        }
        #endregion
    }
}
