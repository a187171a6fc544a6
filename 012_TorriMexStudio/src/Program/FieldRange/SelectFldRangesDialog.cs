using System;
using System.Windows;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Common.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.FieldRange
{
    /// <summary>
    /// Modal editor for one control's field ranges. Rows are loaded when the dialog is built, and
    /// changes are sent on commit.
    /// </summary>
    public class SelectFldRangesDialog : ISelectionDialog
    {
        DialogWindow fieldRangeDialogWindow;
        FieldRangeManager fieldRangeManager;

        public SelectFldRangesDialog(ControlData parent)
        {
            InitWindow(parent);
        }

        private void InitWindow(ControlData parent)
        {
            this.fieldRangeManager = new FieldRangeManager(parent);

            FieldRangePresenter fieldRangePresentor = new FieldRangePresenter(this.fieldRangeManager);
            OKCancelContentProvider okcancelContentProvider = new OKCancelContentProvider(null) { Title = Resources.DitdefStrDtctlFldRng_s, ContentPresenter = fieldRangePresentor };
            okcancelContentProvider.PreferredSize = new System.Windows.Size(700, 500);

            TransientTaskElementManagerContentProvider dialogContent = new TransientTaskElementManagerContentProvider(this.fieldRangeManager.Task, this.fieldRangeManager, okcancelContentProvider);
            // Commit sends the whole collection. UpdateCollection sends nothing if no row was
            // added, deleted or edited.
            dialogContent.CommitChangesCallback = (t,em) => this.fieldRangeManager.UpdateCollection(CommandResult.OK);

            fieldRangeDialogWindow = new DialogWindow(dialogContent, (IntPtr)ProjectManager.VsMainWindow, true);
        }

        #region ISelectionDialog Members

        bool? ISelectionDialog.ShowDialog()
        {
            return fieldRangeDialogWindow.ShowDialog();
        }

        object ISelectionDialog.SelectedItem
        {
            // Returns the number of ranges, not a row. The value is a boxed ulong, so callers must
            // unbox it as ulong; unboxing to int throws.
            get { return ((ulong)this.fieldRangeManager.Items.Count); }
        }

        #endregion
    }
}
