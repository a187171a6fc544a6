/*
 * Shows a CustomValidatorsListManager in an editable data grid, with columns from
 * AttributeAwareColumnBuilder and a view model that wraps the manager as the DataContext. It adds
 * find-and-replace hooks that work on the text box of the current grid cell. A flag lets an edit
 * be committed while the grid is not in focus. Zoom support hands out a task.
 */
using System.Windows;
using TorriMex.Common.Controls;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Program.CustomValidators
{
    class CustomValidatorsListPresenter : MultipleElementsManagerPresenterBase, IFindAndReplacePresenter
    {
        public override HelpWindowId HelpWindowId
        {
            get { return HelpWindowId.CustomValidators; }
        }

        public Task CurrentTask { get; set; }

        public CustomValidatorsListPresenter(CustomValidatorsListManager customValidatorsListManager, Task currentTask)
            : base(new AttributeAwareColumnBuilder())
        {
            this.CurrentTask = currentTask;

            // The view model wraps the manager, and the MultipleElementManager members used below
            // go through it.
            this.DataContext = new DataElement.MultipleElementManagerViewModel(customValidatorsListManager);

            this.SetEditMode(DataGridEditMode.AddAndEdit);
        }
        
        /// <summary>
        /// Counterpart of the handlers registered in the manager's FillCollection and CreateLine.
        /// </summary>
        public void UnRegisterEventhandlers()
        {
            foreach (DataElement.ITableElement element in this.MultipleElementManager.Items)
            {
                this.MultipleElementManager.UnregisterLineEventHandlers(element);
            }
        }

        public bool ForceCommitEditAlthoughControlNotInFocus { get; set; }

        public override void HandleCommand(CommandType command)
        {
            // The flag's value is saved, set to true for JumpToRow only, and restored after the
            // base handles the command, so the forcing lasts for that one command.
            bool setForceCommitEditWhenCommandHasExecuted = this.ForceCommitEditAlthoughControlNotInFocus;
            switch (command.ID)
            {
                case StudioCommand.JumpToRow:
                    this.ForceCommitEditAlthoughControlNotInFocus = true;
                    break;
            }

            base.HandleCommand(command);
            this.ForceCommitEditAlthoughControlNotInFocus = setForceCommitEditWhenCommandHasExecuted;
        }

        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            // Variable selection uses the presenter's own task when one is set. Every other zoom,
            // and variable selection without a task, gets the manager's task.
            if (zoomType == ZoomType.SelectVariable && this.CurrentTask != null)
            {
                return this.CurrentTask;
            }
            return ((CustomValidatorsListManager)this.MultipleElementManagerViewModel.MultipleElementManager).Task;
        }

        #region IFindAndReplacePresenter
        string IFindAndReplacePresenter.GetCurrentTextInCurrentTextBox()
        {
            // The find-and-replace members forward to the grid's focused text box.
            // SetForceCommitEditAlthoughControlNotInFocus sets the same flag that HandleCommand
            // saves and restores.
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
            this.ForceCommitEditAlthoughControlNotInFocus = set;
        }
        #endregion
    }
}
