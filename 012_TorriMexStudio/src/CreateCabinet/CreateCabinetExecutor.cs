/*
 * Asks the user where to save a cabinet file through a save-file selection dialog, then builds the
 * file through the native studio wrapper while a progress bar is shown. Execute shows the dialog
 * and, only if the user confirms, passes the chosen path to DoCreateCabinetFile.
 * DoCreateCabinetFile hands CreateCabinet and the completion callback to a worker manager. The
 * progressBarManager field is shared between DoCreateCabinetFile and the completion callback, so
 * it must be assigned before the worker starts.
 */
using System.Windows;
using log4net;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.ProgressBar;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;
using TorriMex.Common.Forms;
using System.Reflection;

namespace TorriMex.Studio.CreateCabinet
{
    public class CreateCabinetExecutor
    {
        private static ILog log = LogManager.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        ProgressBarManager progressBarManager;

		/// <summary>
        /// Opens a Save file dialog, and create the cabinet file 
        /// </summary>
        public void Execute()
        {
            string projectName = ProjectManager.Instance.MainComponent.ApplicationPropertiesInfo.Element.ProjectName;

            // The filter string joins the cabinet-file filter and the all-files filter with '|',
            // so the dialog offers both choices.
            FileDialogData fileDialogData = new FileDialogData(Resources.GartaniaCabinetFiles_s + "|" + Resources.AllFilesFilter_s, Resources.CabinetFile_s, false, true);

            ISelectionDialog selectFileDialog = SelectionDialogFactory.CreateDialog(projectName, ZoomType.SelectSaveFile, fileDialogData, null);
            // A cancelled or dismissed dialog leaves Execute without creating anything.
            if (selectFileDialog.ShowDialog().Value)
            {
                // The selected item is turned into the path string that the worker later passes to
                // CreateCabinet as its argument.
                DoCreateCabinetFile(selectFileDialog.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Callback when the RunWorkerCompleted event fires.
        /// </summary>
        private void RunWorkerCreateCabinetCompleted()
        {
            progressBarManager.CloseProgressbar();
        }

		/// <summary>
        /// Performing the actual create cabinet
        /// </summary>
        /// <param name="fileName">cabinet file name</param>
        /// <returns>an object that will be transferred to the RunWorkerCompleted method that the progressbar registers  </returns>
        private object CreateCabinet(object fileName)
        {
            log.Info("Create Cabinet process started.");

            // Failure comes back as false rather than an exception, and only the log records it.
            bool res = StudioDllWrapper.Instance.CreateCabinetFile(fileName.ToString());
            if (res)
            {
                log.Info("Create Cabinet completed successfully.");
            }
            else
            {
                log.Info("Error while Creating Cabinet file.");
            }

            // The bool is returned boxed, as the worker manager's result object.
            return res;
        }

        /// Create cabinet file
        private void DoCreateCabinetFile(string fileName)
        {
            // Assigned before Start because RunWorkerCreateCabinetCompleted reads this field to
            // close the bar.
            progressBarManager = new ProgressBarManager(Resources.CreateCabinetFile_s, true);
            BackgroundWorkerThreadManagerUnmanaged createCabinetBackgroundWorker = new BackgroundWorkerThreadManagerUnmanaged
                        (fileName, CreateCabinet, null, RunWorkerCreateCabinetCompleted);
            createCabinetBackgroundWorker.Start();
            progressBarManager.ShowProgressBar();
            // Called only after ShowProgressBar returns.
            progressBarManager.UnRegisterProgressbarCallbacks();
        }
    }
}
