/*
 * Drives the export dialog, with an ExportData instance as the screen's DataContext. DoExport
 * resolves and checks the chosen file on the calling side, then hands that instance to a
 * background worker that calls the native export and reports the result. ResolvedFileName, not the
 * raw FileName, is what reaches the DLL. Three one-way value converters map the selected
 * ExportType to enable states for the with-models and folder options and to the zoom type used to
 * pick items.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using log4net;
using System.Reflection;
using TorriMex.Common.Controls.AutoCompleteBox;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using com.torrimex.util;
using TorriMex.Studio.ProgressBar;
using com.torrimex.richclient;
using TorriMex.Studio.Program.Forms;
using System.Windows.Forms;

namespace TorriMex.Studio.Export
{
    public partial class ExportScreen : PresenterBase
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Created per export in DoExport and closed by RunWorkerExportCompleted, so it must be
        /// assigned before the worker starts.
        /// </summary>
        private ProgressBarManager progressBarManager;

        public ExportScreen()
        {
            // Set before InitializeComponent so the DataContext is in place when the markup is
            // loaded.
            this.DataContext = new ExportData();
            InitializeComponent();
        }

        /// <summary>
        /// Completion callback passed to the worker; closes the progress bar opened in DoExport.
        /// </summary>
        void RunWorkerExportCompleted()
        {
            progressBarManager.CloseProgressbar();
        }

        /// <summary>
        /// Worker body: receives the ExportData given as DataContext and passes the type's numeric
        /// value as a char to the native export, together with the resolved path, range and models
        /// flag. ResultProcessor shows any error, the outcome is only logged, and the return value
        /// is always null.
        /// </summary>
        private Object Export(Object data)
        {
            IntPtr ppResult;
            ExportData Data = (ExportData)data;
            string message = Data.ExportType.ToString();

            log.Info(String.Format("Exporting {0} To File: {1} Range From: {2} Range To: {3} With Models: {4}", message, Data.ResolvedFileName, Data.RangeFrom.ToString(), Data.RangeTo.ToString(), Data.WithModels.ToString()));

            StudioDllWrapper.Instance.Export((char)Data.ExportType, Data.ResolvedFileName, Data.RangeFrom, Data.RangeTo, Data.WithModels, out ppResult);

            if (TorriMex.Studio.Utils.ResultProcessor.ProcessResultMessageAndShowError(ppResult))
            {
                log.Info(String.Format("Exporting {0} Successful", message));
            }
            else
            {
                log.Info(String.Format("Exporting {0} Failed", message));
            }

            return null;
        }

       
        /// <summary>
        /// The name is trimmed and translated first, so every check below runs on the path the DLL
        /// will get. Any failed check shows an error and returns before a progress bar or worker
        /// exists.
        /// </summary>
        public void DoExport()
        {
            // Check if the Export file already exists
            ExportData Data = (ExportData)this.DataContext;
            System.Text.StringBuilder targetPath = new System.Text.StringBuilder(261);
            
            Data.ResolvedFileName = Data.FileName.Trim();

            // When translation reports success, the buffer's text replaces the trimmed name;
            // otherwise the trimmed name is used as is.
            if (StudioDllWrapper.Instance.TranslateStringWithLogicalNames(Data.ResolvedFileName, targetPath))
            {
                Data.ResolvedFileName = targetPath.ToString();
            }

            // Catches names with no file part, such as .xml on its own or a path ending in a
            // separator.
            if (System.IO.Path.GetFileNameWithoutExtension(Data.ResolvedFileName) == String.Empty)
            {
                MgMessageBox.ErrorBox(Properties.Resources.InvalidFileName_s);
                return;
            }

            // A bare file name has an empty directory part, which Directory.Exists reports as
            // missing, so a folder is required.
            if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(Data.ResolvedFileName)))
            {
                MgMessageBox.ErrorBox(Properties.Resources.Invalid_File_Path_s);
                return;
            }

            // Only Cancel and No abort; any other answer overwrites the existing file.
            if (System.IO.File.Exists(Data.ResolvedFileName))
            {
                //file exist  - ask 
                System.Windows.MessageBoxResult result = MgMessageBox.ConfirmationBox(Properties.Resources.ConfirmOverwriteOperation_s);
                if (result == System.Windows.MessageBoxResult.Cancel || result == System.Windows.MessageBoxResult.No)
                {
                    return;   //	file exist
                }
            }       
                   
            progressBarManager = new ProgressBarManager(Properties.Resources.Export_s, true);
            new BackgroundWorkerThreadManagerUnmanaged(this.DataContext, Export, null, RunWorkerExportCompleted).Start();            

            // The header uses the enum name from ToString, whereas the default file name uses the
            // localized name.
            progressBarManager.SetProgressbarHeader(String.Format(Properties.Resources.Exporting_s, Data.ExportType.ToString()));
            progressBarManager.ShowProgressBar();
            progressBarManager.UnRegisterProgressbarCallbacks();

        
        }

        /// <summary>
        /// Only the save-file zoom gets dialog settings, the XML and all-files filter and the save
        /// title; other zoom types get null.
        /// </summary>
        protected override object GetZoomExtraData(ZoomType zoomType)
        {
            FileDialogData data = null;
            if (zoomType == ZoomType.SelectSaveFile)
            {
                data = new FileDialogData(Properties.Resources.XmlFiles_s + @"|" + Properties.Resources.AllFilesFilter_s, Properties.Resources.SaveExportTo_s, false, false);
            }

            return data;
        }
        
    }

    /// <summary>
    /// Enables the with-models option only for SCREEN_MODEL, TASK_PRG, HELP and ALL_SUBFORMS; a
    /// null value disables it.
    /// </summary>
    public class ExportTypeToExportWithModelEnableStateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value == null)
                return false;
            ExportType exportType = (ExportType)value;
            switch (exportType)
            {
                case ExportType.SCREEN_MODEL:
                case ExportType.TASK_PRG:
                case ExportType.HELP:
                case ExportType.ALL_SUBFORMS:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// One-way converter: converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Enables the folder option when the selected type's repository currently has at least one
    /// folder. It reads ProjectManager on every call, with the same type-to-repository mapping as
    /// ExportData.SetFolderListAndRangeItemCount, and returns false for null and for types without
    /// a folder repository.
    /// </summary>
    public class ExportTypeToFolderEnableStateConverter : IValueConverter
    {
        public object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return false;

            ExportType exportType = (ExportType)value;

            System.Collections.ObjectModel.ObservableCollection<TorriMex.Studio.DataElement.ITableElement> folders;

            switch (exportType)
            {
                case ExportType.TASK_PRG:
                    folders = ProjectManager.Instance.MainComponent.DataRepository.FolderCollection.Items;
                    break;
                case ExportType.ALL_SUBFORMS:
                    folders = ProjectManager.Instance.MainComponent.ProgramsRepository.FolderCollection.Items;
                    break;
                case ExportType.SCREEN_MODEL:
                    folders = ProjectManager.Instance.MainComponent.ModelsRepository.FolderCollection.Items;
                    break;
                case ExportType.HELP:
                    folders = ProjectManager.Instance.MainComponent.HelpsRepository.FolderCollection.Items;
                    break;
                case ExportType.MGC:
                    folders = ProjectManager.Instance.MainComponent.ComponentsRepository.FolderCollection.Items;
                    break;
                default:
                    folders = null;
                    break;
            }

            if (folders == null || folders.Count == 0)
                return false;

            return true;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Maps the type to the zoom used to select items. Null, MENU_PRG and any unlisted type fall
    /// back to SelectProgram, the initial value of result.
    /// </summary>
    public class ExportTypeEnumToZoomTypeConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter,
                System.Globalization.CultureInfo culture)
        {
            ZoomType result = ZoomType.SelectProgram;

            if (value == null)
            {
                return ZoomType.SelectProgram;
            }

            switch ((ExportType)value)
            {
                case ExportType.SCREEN_MODEL:
                    result = ZoomType.SelectModels;
                    break;
                case ExportType.TASK_PRG:
                    result = ZoomType.SelectDataSource;
                    break;
                case ExportType.ALL_SUBFORMS:
                    result = ZoomType.SelectProgram;
                    break;
                case ExportType.HELP:
                    result = ZoomType.SelectHelp;
                    break;
                case ExportType.MGC:
                    result = ZoomType.SelectComponent;
                    break;
                case ExportType.MENU_PRG:
                    break;
            }

            return result;
        }

        public object ConvertBack(object value, System.Type targetType,
                object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException("ConvertBack should not be called");
        }
    }
}
