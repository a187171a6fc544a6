/*
 * Runs an import. Execute registers a native callback that asks whether the main program may be
 * overwritten, then lets the user pick an XML file. On a choice, the native import runs behind a
 * progress bar and the callback is unregistered. The project's element managers are then reloaded
 * and refreshed, the main program is reloaded if the user agreed to overwrite it, and the
 * component map is rebuilt. The callback and StartImport share the OverwriteMainProgram flag.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.ProgressBar;
using TorriMex.Studio.Project;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using TorriMex.Studio.DataElement;
using TorriMex.Common.Controls.AutoCompleteBox;
using TorriMex.Studio.Forms;
using com.torrimex.util;
using TorriMex.Studio.Repositories;
using System.Windows.Forms;
using TorriMex.Studio.Program.Forms;
using com.torrimex.richclient;

namespace TorriMex.Studio.Import
{
    public class ImportExecutor
    {
        private string importFileName;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Keeps the delegate handed to native code referenced, so it is not collected while the
        /// DLL may still call it.
        /// </summary>
        private StudioDllWrapper.OverwriteMainProgramConfirmationCallback overwriteMainProgramConfirmationCallback;
        private ProgressBarManager progressBarManager;
        /// <summary>
        /// Set only by OverwriteMainProgramConfirmation when the user agrees; nothing in this class
        /// sets it back to false.
        /// </summary>
        private bool OverwriteMainProgram = false;

        /// <summary>
        /// The callback is registered before the dialog opens, because the DLL may call it during
        /// the import.
        /// </summary>
        public void Execute()
        {
            this.RegisterImportCallback();
            this.OpenImportScreenDialog();
        }

        private void RegisterImportCallback()
        {
            this.overwriteMainProgramConfirmationCallback = OverwriteMainProgramConfirmation;
            IntPtr callbacksIntPtrs = IntPtr.Zero;
            try
            {
                int callbacksCount = 1;
                Delegate[] m_events = new Delegate[1];
                m_events[0] = this.overwriteMainProgramConfirmationCallback;
                // The delegate array is marshalled into unmanaged memory; finally frees that block
                // once RegisterCallbacks returns, even if registration throws.
                callbacksIntPtrs = CustomMarshal.DelegatesToIntPtr(callbacksCount, m_events);
                StudioDllWrapper.Instance.RegisterCallbacks(com.torrimex.util.CallbackType.OVERWRITE_MAIN_PROGRAM_CONFIRMATION_CALLBACK, callbacksCount, callbacksIntPtrs);
            }
            finally
            {
                Marshal.FreeHGlobal(callbacksIntPtrs);
            }
        }

        private void OpenImportScreenDialog()
        {
            Microsoft.Win32.OpenFileDialog saveScreenNameDialog = new Microsoft.Win32.OpenFileDialog();
            saveScreenNameDialog.Title = Properties.Resources.Import_s;
            saveScreenNameDialog.Filter = Properties.Resources.XmlFiles_s + @"|" + Properties.Resources.AllFilesFilter_s;
            saveScreenNameDialog.InitialDirectory = Directory.GetCurrentDirectory();
            // The dialog refuses missing files and paths, so importFileName names an existing file
            // at the time of selection.
            saveScreenNameDialog.CheckFileExists = true;
            saveScreenNameDialog.CheckPathExists = true;


            saveScreenNameDialog.CustomPlaces.Add(new Microsoft.Win32.FileDialogCustomPlace(Directory.GetCurrentDirectory()));

            bool? result = saveScreenNameDialog.ShowDialog();
            // A cancelled or closed dialog returns false or null, and nothing is imported.
            if (result == true)
            {
                this.importFileName = saveScreenNameDialog.FileName;
                this.StartImport();
                this.ReloadComponentMap();
            }
        }

        private void StartImport()
        {
            progressBarManager = new ProgressBarManager(Properties.Resources.Import_s, true);

            // The file name is passed as the worker's argument and reaches Import as an object.
            new BackgroundWorkerThreadManagerUnmanaged(importFileName, Import, null, RunWorkerImportCompleted).Start();

            progressBarManager.SetProgressbarHeader(Properties.Resources.ImportInProgress_s);
            progressBarManager.SetProgressBarIsIndeterminate(true);
            progressBarManager.ShowProgressBar();

            // Runs after ShowProgressBar returns and removes the registration made in
            // RegisterImportCallback.
            StudioDllWrapper.Instance.UnRegisterCallbacks(com.torrimex.util.CallbackType.OVERWRITE_MAIN_PROGRAM_CONFIRMATION_CALLBACK);

            ProjectManager.Instance.MainComponent.ReloadElementManagers();
            ProjectManager.Instance.MainComponent.RefreshElementManagers();

            // The main program is reloaded only if the native import asked and the user agreed.
            if (OverwriteMainProgram)
            {
                ProjectManager.Instance.MainComponent.ReloadMainProgram();
            }

        }


        /// <summary>
        /// Worker body: runs the native import, shows any error through ResultProcessor, logs the
        /// outcome and always returns null.
        /// </summary>
        private Object Import(Object importFileName)
        {

            IntPtr ppResult;

            string logMessage = "Importing " + importFileName.ToString();
            log.Info(logMessage);

            StudioDllWrapper.Instance.Import((string)importFileName, out ppResult);

            if (TorriMex.Studio.Utils.ResultProcessor.ProcessResultMessageAndShowError(ppResult))
            {
                log.Info(logMessage + " Successful");
            }
            else
            {
                log.Info(logMessage + " Failed");
            }

            return null;
        }

        private void RunWorkerImportCompleted()
        {
            progressBarManager.CloseProgressbar();
        }

        /// <summary>
        /// Called through the registered callback. Cancel and No refuse; any other answer accepts
        /// and records that the main program must be reloaded after the import.
        /// </summary>
        private bool OverwriteMainProgramConfirmation()
        {

            MessageBoxResult result = MgMessageBox.ConfirmationBox(Properties.Resources.ConfirmOverwriteMainProgram_s);

            if (result == MessageBoxResult.Cancel || result == MessageBoxResult.No)
            {
                return false;
            }
            this.OverwriteMainProgram = true;
            return true;
        }

        void ReloadComponentMap()
        {
            ProjectManager.Instance.ClearComponentMap();
            ProjectManager.Instance.InitComponentMap();
        }
    }
}
