/*
 * Presents a custom-properties manager in a data grid built from attribute-driven columns, in
 * manual edit mode. It supplies the context for zoom dialogs opened from its cells. It also serves
 * find and replace: it forwards text access and selection to the grid's focused text box and
 * controls whether an edit is committed while the grid lacks focus.
 */
using TorriMex.Common.Controls;
using TorriMex.Studio.Forms;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Program.CustomProperties
{
	internal class CustomPropertiesListPresenter : MultipleElementsManagerPresenterBase, IFindAndReplacePresenter
	{
		public override HelpWindowId HelpWindowId
		{
			get { return HelpWindowId.CustomProperties; }
		}

		public Task CurrentTask { get; set; }

		public CustomPropertiesListPresenter(CustomPropertiesListManager customPropertiesListManager, Task currentTask) : base(new AttributeAwareColumnBuilder())
		{
			CurrentTask = currentTask;
			DataContext = new MultipleElementManagerViewModel(customPropertiesListManager);
			SetEditMode(DataGridEditMode.Manual);
		}

		/// <summary>
		/// Create context data used by the zoom dialog
		/// </summary>
		/// <param name="zoomType">Type of zoom being invoked</param>
		/// <returns>The task used as the zoom context</returns>
		protected override object GetZoomExtraData(ZoomType zoomType)
		{
			// this can be called in a context of opening a dialog opened by another dialog where the project is not opened
			// so CurrentTask is sent as an argument
			if (zoomType == ZoomType.SelectVariable && CurrentTask != null)
			{
				return CurrentTask;
			}
			else
			{
				// Otherwise the zoom uses the task of the manager bound to the view model.
				CustomPropertiesListManager customPropertiesListManager = (CustomPropertiesListManager) MultipleElementManagerViewModel.MultipleElementManager;

				return customPropertiesListManager.Task;
			}
		}

		/// <summary>
		/// Detaches the line event handlers from every item currently in the manager, undoing the
		/// registration the manager does per line.
		/// </summary>
		public void UnRegisterEventhandlers()
		{
			foreach (ITableElement item in MultipleElementManager.Items)
			{
				MultipleElementManager.UnregisterLineEventHandlers(item);
			}
		}

		#region Implementation of IFindAndReplacePresenter

		public bool ForceCommitEditAlthoughControlNotInFocus { get; set; }

		public override void HandleCommand(CommandType command)
		{
			// The previous value is saved so that forcing a commit for JumpToRow lasts only for
			// the base command handling. The flag is then restored, which keeps any setting made
			// through SetForceCommitEditAlthoughControlNotInFocus.
			bool prevForceCommitFlag = ForceCommitEditAlthoughControlNotInFocus;
			switch (command.ID)
			{
				case StudioCommand.JumpToRow:
					ForceCommitEditAlthoughControlNotInFocus = true;
					break;
				default:
					break;
			}
			base.HandleCommand(command);
			ForceCommitEditAlthoughControlNotInFocus = prevForceCommitFlag;
		}

		#endregion

		#region IFindAndReplacePresenter Members

		string IFindAndReplacePresenter.GetCurrentTextInCurrentTextBox()
		{
			return this.BaseDataGrid.GetTextInTextBox();
		}

		void IFindAndReplacePresenter.MarkTextInCurrentTextBox(int pos, int length)
		{
			this.BaseDataGrid.MarkTextOnFocusTextBoxInCell(pos, length);
		}

		void IFindAndReplacePresenter.ReplaceSelectedTextInCurrentTextBox(string newText, int maxNewLen)
		{
			this.BaseDataGrid.InsertTextInTextBox(newText, maxNewLen);
		}

		void IFindAndReplacePresenter.SetForceCommitEditAlthoughControlNotInFocus(bool set)
		{
			ForceCommitEditAlthoughControlNotInFocus = set;
		}

		#endregion
	}
}
