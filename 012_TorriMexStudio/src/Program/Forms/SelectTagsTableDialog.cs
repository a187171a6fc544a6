/*
 * Modal dialog for editing the merge tags table of an IO form. Construction builds a
 * TagsTablePresenter whose DataContext wraps the form's MergeTags property value, saves the task's
 * state through the DLL wrapper, and hosts the presenter in a DialogWindow. SelectedItem returns
 * the form's current MergeTags property value, not anything stored by the dialog.
 */
using System.Windows;
using TorriMex.Common.Forms;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Program.Forms
{
	class SelectTagsTableDialog : ISelectionDialog
	{
		private IOForms.IOForm parentForm;
		private DialogWindow dialogWindow;

		public SelectTagsTableDialog(IOForms.IOForm parentForm)
		{
			this.parentForm = parentForm;

			InitWindow(parentForm);
		}

		private void InitWindow(IOForms.IOForm parentForm)
		{
        	// The MergeTags property value must be a MergeDataMultipleElementManager, or the cast
        	// throws.
        	MergeDataMultipleElementManager mergeTagsCollection = (MergeDataMultipleElementManager)parentForm.PropList.GetPropertyValue(Property.PropType.MergeTags);
        	TagsTablePresenter presenter = new TagsTablePresenter(new TagsTableColumnBuilder());
        	presenter.DataContext = new Studio.DataElement.MultipleElementManagerViewModel(mergeTagsCollection);
        	presenter.Title = Properties.Resources.TagsTable_s;
        	// This runs in the constructor, so the state save happens even if ShowDialog is never
        	// called.
        	Bridge.StudioDllWrapper.Instance.StateSave(parentForm.Task.Handle, false);

			dialogWindow = new DialogWindow(
				presenter,
                ProjectManager.VsMainWindow,
                true,
                WindowStyle.None);
		}

        /// <summary>
        /// Both members are explicit interface implementations, so callers must reach them through
        /// ISelectionDialog.
        /// </summary>
        bool? ISelectionDialog.ShowDialog()
        {
            return dialogWindow.ShowDialog();
        }

		object ISelectionDialog.SelectedItem
        {
        	get {
        		return parentForm.PropList.GetPropertyValue(Property.PropType.MergeTags);
        	}
        }
	}
}
