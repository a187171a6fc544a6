using System.ComponentModel;
using System.Reflection;
using log4net;
using TorriMex.Common.Forms;
using System.Windows;
using TorriMex.Studio.Forms;
using System.Windows.Forms;
using TorriMex.Common.Utils;
using TorriMex.Common.Controls;
using TorriMex.Studio.Environment;
using com.torrimex.controls;

namespace TorriMex.Studio.Program.Forms
{  
    /// <summary>
    /// This class encapsulate the logic to open System Folder dialog.
    /// </summary>
    class SystemFolderDialog : ISelectionDialog
    {
        #region Variable
        /// <summary>
        /// static logger variable.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region System file dialog data
        /// <summary>
        /// MgFolderBrowserDialog instance object.
        /// </summary>
        private MgFolderBrowserDialog mgFolderBrowserDialog;                
        
        #endregion
        #endregion

        #region CTOR
        /// <summary>
        /// Constructor for SystemFolderDialog.
        /// </summary>
        /// <param name="directoryPath">The directory path the dialog starts with.</param>
        /// <param name="extraData">The <see cref="FolderBrowserDialogData">FolderBrowserDialogData</see> that represet the folder browser.</param>
        public SystemFolderDialog(object directoryPath, object extraData)
        {
            InitDialog(directoryPath, extraData);
        }
        #endregion

        #region Mehtods
        #region private
        /// <summary>
        /// Init the SystemFolderDialog object.
        /// </summary>
        /// <param name="directoryPath">The directory path the dialog starts with.</param>
        /// <param name="extraData">The <see cref="FolderBrowserDialogData">FolderBrowserDialogData</see> that represet the folder browser.</param>
        private void InitDialog(object directoryPath, object extraData)
        {
            mgFolderBrowserDialog = new MgFolderBrowserDialog();
            // extraData must be a FolderBrowserDialogData; another type throws here, and null
            // throws on the next use.
            FolderBrowserDialogData fileDialogData = (FolderBrowserDialogData)extraData;
            // A directoryPath that is not a string becomes null.
            string dir = directoryPath as string;
            mgFolderBrowserDialog.Description = fileDialogData.description;
            // Logical names in the start path are translated before the dialog sees it.
            mgFolderBrowserDialog.SelectedPath = StudioEnvironment.LogicalNameTranslate(dir);
          
            log.Debug("open folder selection dialog ");
        }
        #endregion

        #region ISelectionDialog implementation
        /// <summary>
        /// Returns an item that is counted as result the Dialog (the SelectedPath property value of the folder browser dialog).
        /// </summary>
        public object SelectedItem
        {
            get
            {
                // Not cleared on cancel, so callers must check ShowDialog's result before using
                // it.
                return mgFolderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Show the System Folder Dialog.
        /// </summary>
        /// <returns>Tri-state result declaring whether the user choose the folder or canceled the dialog.</returns>
        public bool? ShowDialog()
        {
            bool? result = false;


            // Only OK gives true. Any other result, including closing the window, gives false, so
            // the result is never null.
            if (mgFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                log.Debug("selected file \"" + mgFolderBrowserDialog.SelectedPath);
                result = true;
            }
            else
            {
                log.Debug("file selection canceled");
                result = false;
            }

            return result;
        }
        #endregion
        #endregion
    }
}
