/*
 * Adapts a revertible dialog provider to shape selection. Modification is read from the
 * presenter's dirty flag, committing only sets a flag, and there is no state to save, check or
 * roll back.
 */
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Forms.Dialog;
using System.Windows.Markup;

namespace TorriMex.Studio.Program.IOForms.Shapes
{
    public class ShapeSelectionDialogContentProvider : RevertibleDialogContentProvider
    {
		#region Constructor

		public ShapeSelectionDialogContentProvider(IDialogContentProvider wrappedContentProvider)
			: base(wrappedContentProvider)
		{
		}

		#endregion

		#region Public Methods

		public override CommandResult ExecuteCommand(DialogWindow d, System.Windows.Input.ICommand cmd)
		{
			var result = base.ExecuteCommand(d, cmd);
			// Once changes are committed, an OK result is reported as Ignored instead; the flag is
			// never cleared, so this holds for every later command.
			if (changesCommitted && CommandResult.OK == result)
				result = CommandResult.Ignored;
			return result;
		}
		
		#endregion

		#region Protected Methods

		protected override bool ContentWasModified
		{
            get
            {
                return ((ShapeTypesPresenter)ContentPresenter).IsDirty;
            }
		}

		protected override void CommitStateChanges()
		{
			changesCommitted = true;
		}

		protected override void EnsureStateConsistency()
		{
		}

		protected override void RollbackStateChanges()
		{
		}

		protected override void SaveCurrentState()
		{
		}

		#endregion

		#region Private Members

		private bool changesCommitted;

		#endregion
	}
}
