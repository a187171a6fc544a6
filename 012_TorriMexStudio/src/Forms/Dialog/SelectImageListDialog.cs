/*
 * Shows a given content provider in a modal window and returns the provider's Data as the selected
 * item. Each read of SelectedItem also logs that value at debug level.
 */
using System.Reflection;
using System.Windows;
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Forms.Dialog
{
	class SelectImageListDialog : ISelectionDialog
	{
		DialogWindow dialogWindow;
		IDialogContentProvider dialogContentProvider;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SelectImageListDialog(IDialogContentProvider dialogContentProvider)
		{
			this.dialogContentProvider = dialogContentProvider;
			dialogWindow = new DialogWindow(dialogContentProvider, ProjectManager.VsMainWindow, false, WindowStyle.None);
		}

		public bool? ShowDialog()
		{
			return dialogWindow.ShowDialog();
		}

		public object SelectedItem
		{
            get
            {
                // Data is read twice per access, once for the log and once for the return value.
                log.Debug("IDialogContentProvider dialog returns new value  \"" + dialogContentProvider.Data + "\"");
                return dialogContentProvider.Data;
            }
		}
    }
}
