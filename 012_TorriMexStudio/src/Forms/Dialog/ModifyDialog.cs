/*
 * Shows an existing presenter in a modal window and returns the presenter's Data as the selected
 * item, logging it at debug level. The presenter must implement IDialogContentProvider. Otherwise
 * the `as` conversion hands null to the window, and the cast in SelectedItem throws.
 */
using TorriMex.Common.Forms;
using TorriMex.Common.ViewModel;
using System.Windows;
using System.Reflection;
using log4net;
using TorriMex.Studio.Project;

namespace TorriMex.Studio.Forms.Dialog
{
	class ModifyDialog : ISelectionDialog
	{
		DialogWindow dialogWindow;
		PresenterBase presenterBase;

		public ModifyDialog(PresenterBase presenterBase)
		{
			this.presenterBase = presenterBase;
			dialogWindow = new DialogWindow(presenterBase as IDialogContentProvider, ProjectManager.VsMainWindow, false, WindowStyle.None);
		}

		public bool? ShowDialog()
		{
			return dialogWindow.ShowDialog();
		}

        public object SelectedItem
        {
            get
            {
                IDialogContentProvider dlg = (IDialogContentProvider)presenterBase;
                // Data is read twice on each access, once for the log message and once for the
                // return value.
                log.Debug("IDialogContentProvider dialog returns new value  \"" + dlg.Data + "\"");
                return dlg.Data;
            }
        }


        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
