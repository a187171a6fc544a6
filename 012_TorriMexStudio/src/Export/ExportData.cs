/*
 * Holds the state of the export dialog: the element type to export, an item range, an optional
 * folder, whether models go along, and the target file name. It raises change notifications so
 * bound controls stay in step. Choosing an export type pulls that type's folder list and item
 * count from the project's repositories, and that count then caps every range value. Range
 * options, folder choice and From/To edits all pass through the RangeFrom and RangeTo setters,
 * which clamp the values and rebuild the default file name, so one assignment can cascade into
 * several notifications. ExportScreen reads the finished values, plus the ResolvedFileName it
 * fills in, when the export runs.
 */
using System.IO;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using TorriMex.Studio.Repositories;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project;
using com.torrimex.util;

namespace TorriMex.Studio.Export
{
    public class ExportData : INotifyPropertyChanged, INotifyCollectionChanged
    {
        private ExportType exportType;
        private int rangeFrom;
        private int rangeTo;
        private bool withModels;
        private Folder folder;
        private bool rangeAll;
        private bool rangeFolder;
        private bool rangeFromTo;
        private string fileName = "";
        /// <summary>
        /// Final path handed to the native export. ExportScreen.DoExport sets it from the trimmed
        /// FileName, with logical names translated; this class never sets it.
        /// </summary>
        internal string ResolvedFileName { get; set; }
        /// <summary>
        /// Sub-folder segment placed between the current directory and the type name in the default
        /// file name.
        /// </summary>
        const string exports = @"\Exports\";
        /// <summary>
        /// Number of items of the current export type and the upper bound that RangeFrom and
        /// RangeTo clamp to; SetFolderListAndRangeItemCount refreshes it.
        /// </summary>
        int count;
        /// <summary>
        /// One instance for the object's whole lifetime: the Folders setter copies into it instead
        /// of replacing it.
        /// </summary>
        private ObservableCollection<ITableElement> folders = new ObservableCollection<ITableElement>();

        /// <summary>
        /// Changing the type reloads the folder list and item count, rebuilds the default name, and
        /// drops the folder choice and the models flag.
        /// </summary>
        public ExportType ExportType
        {
            get
            {
                return exportType;
            }
            set
            {
                if (value != exportType)
                {
                    exportType = value;
                    SetFolderListAndRangeItemCount(exportType);
                    SetDefaultExportFileName(exportType);
                    // The field is cleared directly, so no Folder notification and no range
                    // recalculation happen here.
                    this.folder = null;
                    // The RangeAll setter only acts when the flag changes, so if it is already
                    // true the range stays as SetFolderListAndRangeItemCount left it.
                    RangeAll = true; // Need to explicit state the range selection option
                    WithModels = false;
                    OnPropertyChanged("ExportType");
                }
            }
        }

        /// <summary>
        /// Clamped only from above by count. A From of zero resets To to the full count, and any
        /// other From sets To to the same item, so choosing a start selects a single item until To
        /// is raised.
        /// </summary>
        public int RangeFrom
        {
            get { return rangeFrom; }
            set
            {
                if (value != rangeFrom)
                {
                    // Example with count 20: 25 becomes 20 with To 20; 0 gives To 20; 7 gives To
                    // 7.
                    rangeFrom = value > this.count ? this.count : value;
                    RangeTo = rangeFrom == 0 ? this.count : rangeFrom;
                    // Called again after RangeTo's own call so the name reflects the final pair;
                    // when From equals To and is non-zero, the name gets a _N suffix.
                    SetDefaultExportFileName(ExportType);
                    OnPropertyChanged("RangeFrom");
                }
            }
        }

        /// <summary>
        /// Clamps above to count and below to RangeFrom. Example with count 20 and From 5: 30
        /// becomes 20, 3 becomes 5, and 12 stays 12.
        /// </summary>
        public int RangeTo
        {
            get { return rangeTo; }
            set
            {
                if (value != rangeTo)
                {
                    if (value > this.count)
                    {
                        rangeTo = this.count;
                    }
                    else if (value < RangeFrom)
                    {
                        rangeTo = RangeFrom;
                    }
                    else
                    {
                        rangeTo = value;
                    }
                    SetDefaultExportFileName(ExportType);
                    OnPropertyChanged("RangeTo");
                }
            }
        }

        /// <summary>
        /// Any non-empty value without an extension gets .xml appended before it is stored, so the
        /// stored value can differ from what was assigned.
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                if (value != fileName)
                {
                    fileName = AppendXmlSuffix(value);
                    OnPropertyChanged("FileName");
                }
            }
        }

        public bool WithModels
        {
            get { return withModels; }
            set
            {
                if (value != this.withModels)
                {
                    withModels = value;
                    OnPropertyChanged("WithModels");
                }
            }
        }

        /// <summary>
        /// Selecting a folder maps it to the item display positions it covers; setting null leaves
        /// the current range untouched.
        /// </summary>
        public Folder Folder
        {
            get { return folder; }
            set
            {
                if (value != this.folder)
                {
                    folder = value;
                    if (folder != null)
                    {
                        if (folder.ItemsCount == 0)
                        {
                            // An empty folder yields 0..0. Setting From to zero can first push To
                            // up to count, and the next assignment pulls it back to zero.
                            RangeFrom = 0;
                            RangeTo = 0;
                        }
                        else
                        {
                            // Example: 10 items before the folder and 4 inside give From 11 and To
                            // 14. From is set first, which briefly sets To to 11, then To is
                            // raised to 14.
                            int firstItem = folder.PrecedingItemDisplayIndex;
                            RangeFrom = firstItem + 1;
                            RangeTo = firstItem + folder.ItemsCount;
                        }
                    }
                    OnPropertyChanged("Folder");
                }
            }
        }

        /// <summary>
        /// Null or the same instance is ignored. Otherwise items are copied into the existing
        /// collection, and this object raises a Reset so listeners bound to it refresh.
        /// </summary>
        public ObservableCollection<ITableElement> Folders
        {
            get { return folders; }
            set
            {
                if ((value != null) && (value != folders))
                {
                    this.folders.Clear();
                    for (int index = 0; index < value.Count; index++)
                    {
                        this.folders.Add(value[index]);
                    }
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }

            }
        }

        /// <summary>
        /// Switching on clears the folder, and either direction resets the range to the whole item
        /// set. The three range flags are independent fields, and none of their setters clears the
        /// others.
        /// </summary>
        public bool RangeAll
        {
            get { return rangeAll; }
            set
            {
                if (value != rangeAll)
                {
                    rangeAll = value;
                    if (rangeAll)
                    {
                        this.Folder = null;
                    }
                    SetRange();
                    OnPropertyChanged("RangeAll");
                }
            }
        }

        public bool RangeFolder
        {
            get { return rangeFolder; }
            set
            {
                if (value != rangeFolder)
                {
                    rangeFolder = value;
                    // The range is reset before the first folder is chosen so the folder's bounds,
                    // set by the Folder setter, replace the full range.
                    SetRange();
                    if (rangeFolder && folders.Count > 0)
                    {
                        // Casts the first entry to Folder. If it is already the selected folder,
                        // the Folder setter does nothing and the full range from SetRange stays.
                        Folder = (Folder)Folders[0];
                    }
                    OnPropertyChanged("RangeFolder");
                }
            }
        }

        /// <summary>
        /// Switching on clears the folder, and the range always starts as 0..count for the user to
        /// narrow.
        /// </summary>
        public bool RangeFromTo
        {
            get { return rangeFromTo; }
            set
            {
                if (value != rangeFromTo)
                {
                    rangeFromTo = value;
                    if (rangeFromTo)
                    {
                        this.Folder = null;
                    }
                    SetRange();
                    OnPropertyChanged("RangeFromTo");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// In this class it is called only by the Folders setter, which passes a Reset action.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, e);
            }
        }

        /// <summary>
        /// The ExportType setter does its work only when ALL differs from the field's default
        /// value, so the default file name is also built explicitly. rangeAll is set on the field,
        /// without SetRange or a notification.
        /// </summary>
        public ExportData()
        {
            this.ExportType = ExportType.ALL;
            SetDefaultExportFileName(ExportType.ALL);
            this.rangeAll = true;
        }

        /// <summary>
        /// Loads the folder list and item count for the given type from the project's repositories.
        /// ALL_MENUS and SECURITY get an empty folder list; any unlisted type gets an empty list
        /// and a count of zero.
        /// </summary>
        internal void SetFolderListAndRangeItemCount(ExportType ExportType)
        {
            switch (ExportType)
            {
                case ExportType.TASK_PRG:
                    this.Folders = ProjectManager.Instance.MainComponent.DataRepository.FolderCollection.Items;
                    // The chained assignment stores count first, so the RangeTo setter already
                    // clamps against the new count.
                    RangeTo = this.count = ProjectManager.Instance.MainComponent.DataRepository.Items.Count;
                    break;
                case ExportType.ALL_SUBFORMS:
                    this.Folders = ProjectManager.Instance.MainComponent.ProgramsRepository.FolderCollection.Items;
                    RangeTo = this.count = ProjectManager.Instance.MainComponent.ProgramsRepository.Items.Count;
                    break;
                case ExportType.SCREEN_MODEL:
                    this.Folders = ProjectManager.Instance.MainComponent.ModelsRepository.FolderCollection.Items;
                    RangeTo = this.count = ProjectManager.Instance.MainComponent.ModelsRepository.Items.Count;
                    break;
                case ExportType.HELP:
                    this.Folders = ProjectManager.Instance.MainComponent.HelpsRepository.FolderCollection.Items;
                    RangeTo = this.count = ProjectManager.Instance.MainComponent.HelpsRepository.Items.Count;
                    break;
                case ExportType.MGC:
                    this.Folders = ProjectManager.Instance.MainComponent.ComponentsRepository.FolderCollection.Items;
                    RangeTo = this.count = ProjectManager.Instance.MainComponent.ComponentsRepository.Items.Count;
                    break;
                case ExportType.ALL_MENUS:
                    this.Folders = new ObservableCollection<ITableElement>();
                    RangeTo = this.count = ProjectManager.Instance.MainComponent.MenusRepository.Items.Count;
                    break;

                case ExportType.SECURITY:
                    this.Folders = new ObservableCollection<ITableElement>();
                    RangeTo = this.count = ProjectManager.Instance.MainComponent.RightsRepository.Items.Count;
                    break;
                default:
                    this.Folders = new ObservableCollection<ITableElement>();
                    RangeTo = this.count = 0;
                    break;
            }
        }

        /// <summary>
        /// Builds the current directory plus \Exports\ plus the localized type name, adds _N when
        /// RangeFrom and RangeTo name the same non-zero item, and ensures an .xml extension.
        /// Example: From = To = 7 gives ...\Exports\&lt;name&gt;_7.xml; From 0 and To 20 gives
        /// ...\Exports\&lt;name&gt;.xml.
        /// </summary>
        internal void SetDefaultExportFileName(ExportType exportType)
        {
            string defaultFileName = System.IO.Directory.GetCurrentDirectory();
            string fileName = "";
            fileName = defaultFileName + exports + new LocalizationEnumConverter(typeof(ExportType)).ConvertToString(exportType);

            if (RangeFrom == RangeTo && RangeFrom != 0)
            {
                FileName = fileName + "_" + RangeFrom;
            }
            else
            {
                FileName = fileName;
            }

            FileName = AppendXmlSuffix(FileName);
        }

        /// <summary>
        /// Empty text stays empty. Path.GetExtension decides the rest, so a name ending in a dotted
        /// part such as a.b counts as having an extension and gets no .xml.
        /// </summary>
        internal string AppendXmlSuffix(string fileName)
        {            
            if (fileName !="" && Path.GetExtension(fileName) == "")
            {
                fileName += ".xml";
            }
            return fileName;
        }
      
        /// <summary>
        /// To is set explicitly because the RangeFrom setter does nothing, and so leaves To alone,
        /// when From is already zero.
        /// </summary>
        private void SetRange()
        {
            RangeFrom = 0;
            RangeTo = this.count;
        }
    }
}
