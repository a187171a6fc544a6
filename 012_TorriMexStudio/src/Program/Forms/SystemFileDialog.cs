/*
 * Wraps a Windows Forms open or save file dialog behind the selection dialog interface and reports
 * the chosen path. The zoom type picks the dialog class. A FileDialogData passed as extraData
 * supplies the title, filter and file-exists check. The current path, after logical name
 * translation, decides the folder and file name the dialog starts with. ShowDialog turns the
 * Windows Forms result into true or false.
 */
using log4net;
using TorriMex.Common.Forms;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Project;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace TorriMex.Studio.Program.Forms
{
    //should be used to pass specific data for each kind of FileDialog opened
    internal class FileDialogData
    {
        /// <summary>
        /// Filter and Title are copied straight onto the file dialog's properties of the same names
        /// by SystemFileDialog.InitDialog.
        /// </summary>
        internal string Filter, Title;
        internal bool CheckFileExists;
        internal bool CheckPathExists;

        /// <summary>
        /// Both existence checks default to false when not passed.
        /// </summary>
        public FileDialogData(string filter, string title) : this(filter, title, false, false)
        {
        }

        public FileDialogData(string filter, string title, bool checkFileExists) : this(filter, title, checkFileExists, false)
        {
        }

        public FileDialogData(string filter, string title, bool checkFileExists, bool checkPathExists)
        {
            this.Filter = filter;
            this.Title = title;
            this.CheckFileExists = checkFileExists;
            this.CheckPathExists = checkPathExists;
        }
    }

    public class SystemFileDialog : ISelectionDialog
    {
        private FileDialog fileDialog;
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        //Ctor for IDialogOpener, should be used for consistency with other dialog that use this mechanism
        public SystemFileDialog(object initSelectedItem, object extraData, ZoomType zoomType)
        {
            // Any initial item that is not a string becomes null, which InitDialog treats as
            // having no current path. This constructor never asks for the last accessed path.
            string curentSelectedFilePath = initSelectedItem as String;
            InitDialog(curentSelectedFilePath, extraData, zoomType, false);
        }

        public SystemFileDialog(string currentSelectedFilePath, object extraData, ZoomType zoomType, bool useLastAccessedPath = false)
        {
            InitDialog(currentSelectedFilePath, extraData, zoomType, useLastAccessedPath);
        }

        private void InitDialog(string currentSelectedFilePath, object extraData, ZoomType zoomType, bool useLastAccessedPath)
        {
            FileDialogData data = extraData as FileDialogData;
            // Creates an OpenFileDialog for SelectOpenFile and a SaveFileDialog for
            // SelectSaveFile.
            switch (zoomType)
            {
                case ZoomType.SelectOpenFile: fileDialog = new OpenFileDialog(); break;
                case ZoomType.SelectSaveFile: fileDialog = new SaveFileDialog(); break;
            }
            log.Debug("open file open selection dialog ");
            fileDialog.Title = data.Title;
            fileDialog.Filter = data.Filter;
            fileDialog.CheckFileExists = data.CheckFileExists;
            fileDialog.CheckPathExists = true;
            string filePath = StudioEnvironment.LogicalNameTranslate(currentSelectedFilePath);
            string pathRoot = Path.GetPathRoot(filePath);
            // The IsNullOrEmpty test comes first, so a null or empty translated path never reaches
            // pathRoot.Contains. Only paths whose root holds a backslash pass. C:\data\in.txt has
            // root C:\ and opens in C:\data with in.txt as the file name. in.txt or C:in.txt give
            // a root of empty or C: and fall through.
            if (String.IsNullOrEmpty(filePath) == false && pathRoot.Contains("\\"))
            {
                fileDialog.InitialDirectory = Path.GetDirectoryName(filePath);
                fileDialog.FileName = Path.GetFileName(filePath);
            } 
            else if (useLastAccessedPath)
            {
                // An empty initial directory leaves the starting folder to the system file dialog.
                fileDialog.InitialDirectory = "";
            }
            else
            {
                // Otherwise the dialog starts in the user's temp folder.
                fileDialog.InitialDirectory = Path.GetTempPath();
            }
        }

        public Nullable<bool> ShowDialog()
        {
            // Any result other than OK, Cancel included, yields false, so this method never
            // returns null.
            Nullable<bool> result = false;
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                log.Debug("selected file \"" + fileDialog.FileName);
                result = true;
            }
            else
            {
                log.Debug("file selection canceled");
            }
            return result;
        }

        public object SelectedItem
        {
            get
            {
                // Returns FileName as it stands, without regard to whether ShowDialog returned
                // true.
                if (fileDialog == null)
                {
                    return null;
                }
                else
                {
                    return fileDialog.FileName;
                }
            }
        }
    }
}
