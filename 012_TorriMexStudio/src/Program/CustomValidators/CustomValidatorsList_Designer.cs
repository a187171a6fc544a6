using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Forms;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.CustomValidators
{
    /// <summary>
    /// Modal dialog that edits a copy of a task's validator list. SelectedItem gives the edited
    /// result.
    /// </summary>
    public class CustomValidatorsListDialog : ISelectionDialog
    {
        private DialogWindow CustomValidatorsListWindow;
        private PresenterBase presenterBase;

        private CustomValidatorsListDialogData dialogData;

        /// <summary>
        /// True only while ShowDialog is blocking, so other code can tell that this dialog is open.
        /// </summary>
        public static bool CustomValidatorsListDialogOpened { get; set; }

        public CustomValidatorsListDialog(CustomValidatorsListDialogData dialogData)
        {
            this.InitWindow(dialogData);
            this.dialogData = dialogData;
        }

        public object SelectedItem
        {
            get
            {
                // A new list is built on every read, holding the grid's current items in
                // collection order.
                CustomValidatorsList validatorsList = new CustomValidatorsList(this.dialogData.CurrentTask);

                foreach (CustomValidator customValidator in this.dialogData.CustomValidatorsListManager.DataElementCollection.Items)
                {
                    validatorsList.Add(customValidator);
                }

                return validatorsList;
            }
        }

        private void InitWindow(CustomValidatorsListDialogData dialogData)
        {
            this.presenterBase = new CustomValidatorsListPresenter(dialogData.CustomValidatorsListManager, dialogData.CurrentTask);

            // The title shows the object name after the caption when one is given, and just the
            // caption otherwise.
            IDialogContentProvider dialogContentProvider = new OKCancelContentProvider(null)
            {
                ContentPresenter = this.presenterBase,
                Title = string.Format("{0} {1}", Resources.CrfStrCustomValidators_s,
                    dialogData.ObjectName != null ? dialogData.ObjectName : string.Empty),
                PreferredSize = new System.Windows.Size(this.presenterBase.Width, this.presenterBase.Height)
            };

            // On commit, the task's validator ISN counter takes the last ISN the manager handed
            // out, so validators added later keep getting unused numbers.
            dialogContentProvider = new TransientTaskElementManagerContentProvider(dialogData.CustomValidatorsListManager.Task, dialogData.CustomValidatorsListManager,
                dialogContentProvider)
            {
                CommitChangesCallback = (t, em) => { dialogData.CustomValidatorsListManager.Task.TskrData.IsnCustomValidators = dialogData.CustomValidatorsListManager.lastCustomValidatorIsn; }
            };

            this.CustomValidatorsListWindow = new DialogWindow(dialogContentProvider, (System.IntPtr)ProjectManager.VsMainWindow, true, WindowStyle.None)
            {
                MinHeight = 150,
                MinWidth = 450
            };
        }

        public bool? ShowDialog()
        {
            CustomValidatorsListDialog.CustomValidatorsListDialogOpened = true;
            bool? result = this.CustomValidatorsListWindow.ShowDialog();
            CustomValidatorsListDialog.CustomValidatorsListDialogOpened = false;
            return result;
        }
    }

    public class CustomValidatorsListDialogData
    {
        public CustomValidatorsListManager CustomValidatorsListManager { get; private set; }

        public Task CurrentTask { get; set; }

        public string ObjectName { get; set; }

        public CustomValidatorsListDialogData(CustomValidatorsList sendCustomValidatorsList, Task currentTask, string objectName)
        {
            // The manager works on a clone, so the caller's list is not changed by edits made in
            // the grid.
            this.CustomValidatorsListManager = new CustomValidatorsListManager((CustomValidatorsList)sendCustomValidatorsList.Clone());
            this.CurrentTask = currentTask;
            this.ObjectName = objectName;
        }
    }
}
