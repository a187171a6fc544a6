/*
 * Holds the settings for generating a program from a data source: mode, option, display mode, form
 * size, folder, model, selected data source, and the columns and links offered from it. Each
 * setter raises PropertyChanged. Changing APGOption or DataSourceIDX re-derives the program name,
 * file names and column or link lists. InitDataForPrg must run first because it creates
 * DataSource, which the DataSourceIDX setter dereferences. ConvertToDllElement then copies
 * everything into the native APG_ITEM, marshalling the column and link lists to pointers.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using com.torrimex.util;
using log4net;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Utils;


namespace TorriMex.Studio.GenerateProgram
{
    class ProgramGenerationParameters : INotifyPropertyChanged
    {
        private static ILog log = LogManager.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        private APGMode apgMode;
        private int folderISN;
        private APGOption apgOption;
        private DataElementCollectionManaged columnsCollection;
        private DataElementCollectionManaged linksCollection;
        private string programName;
        private string fileName;
        private string htmlFileName;
        private string htmlTemplateFile;
        private APGDisplayMode apgDisplayMode;
        private int formModel;
        private APGFormSize apgFormSize;
        /// <summary>
        /// Set only by InitDataForPrg and sent to the native side as an int.
        /// </summary>
        private APGInvokedFrom invokedFrom;
        /// <summary>
        /// Item index as given to InitDataForPrg; the program lookup there subtracts one, while the
        /// native element receives it unchanged.
        /// </summary>
        private int programIdx;

        public APGMode APGMode
        {
            get { return apgMode; }
            set
            {
                // Setters raise PropertyChanged only when the value really changes; assigning the
                // same value is silent.
                if (value != apgMode)
                {
                    apgMode = value;
                    OnPropertyChanged("APGMode");
                }
            }
        }

        public int FolderISN
        {
            get { return folderISN; }
            set
            {
                if (value != folderISN)
                {
                    folderISN = value;
                    OnPropertyChanged("FolderISN");
                }
            }
        }

        public APGOption APGOption
        {
            get { return apgOption; }
            set
            {
                if (value != apgOption)
                {
                    // The old value is kept so OnAPGOptionChanged can check both the option being
                    // left and the one being entered.
                    APGOption oldValue = apgOption;
                    apgOption = value;
                    // Derived values are recalculated before APGOption is announced, so listeners
                    // already see the new name and file names.
                    OnAPGOptionChanged(oldValue, value);
                    OnPropertyChanged("APGOption");
                }
            }
        }

        /// <summary>
        /// Null until InitDataForPrg creates it.
        /// </summary>
        public ComponentElementReference DataSource { get; private set; }

        public int DataSourceIDX 
        { 
            get 
            { 
                // Zero means no data source is selected; every method below treats only values
                // above zero as a selection.
                return (DataSource != null) ? DataSource.DisplayIndex : 0; 
            }
            set
            {
                // No equality check here, so every assignment re-derives everything. DataSource
                // must already exist.
                DataSource.DisplayIndex = value;
                OnDataSourceIDXChanged();
                OnPropertyChanged("DataSourceIDX");
            }
        }

        /// <summary>
        /// Virtual and handed to each new DataElementCollectionManaged.
        /// </summary>
        public virtual ILog Log { get { return log; } }


        public DataElementCollectionManaged ColumnsCollection
        {
            get { return columnsCollection; }
            set 
            {
                // Null is ignored, so the previous collection stays in place.
                if (value != null)
                {
                    columnsCollection = value;
                    OnPropertyChanged("ColumnsCollection");
                }
            }
        }

        public DataElementCollectionManaged LinksCollection
        {
            get { return linksCollection; }
            set 
            {
                if (value != null)
                {
                    linksCollection = value;
                    OnPropertyChanged("LinksCollection");
                }
            }
        }

        public string ProgramName
        {
            get { return programName; }
            set
            {
                if (value != programName)
                {
                    programName = value;
                    OnPropertyChanged("ProgramName");
                }
            }
        }

        public string FileName
        {
            get { return fileName; }
            set
            {
                if (value != fileName)
                {
                    fileName = value;
                    OnPropertyChanged("FileName");
                }
            }
        }

        public string HTMLFileName
        {
            get { return htmlFileName; }
            set
            {
                if (value != htmlFileName)
                {
                    htmlFileName = value;
                    OnPropertyChanged("HTMLFileName");
                }
            }
        }

        public string HTMLTemplateFile
        {
            get { return htmlTemplateFile; }
            set
            {
                if (value != htmlTemplateFile)
                {
                    htmlTemplateFile = value;
                    OnPropertyChanged("HTMLTemplateFile");
                }
            }
        }

        public APGDisplayMode APGDisplayMode
        {
            get { return apgDisplayMode; }
            set
            {
                if (value != apgDisplayMode)
                {
                    apgDisplayMode = value;
                    OnPropertyChanged("APGDisplayMode");
                }
            }
        }

        public int FormModel
        {
            get { return formModel; }
            set
            {
                if (value != formModel)
                {
                    formModel = value;
                    OnPropertyChanged("FormModel");
                }
            }
        }

        public APGFormSize APGFormSize
        {
            get { return apgFormSize; }
            set
            {
                if (value != apgFormSize)
                {
                    apgFormSize = value;
                    OnPropertyChanged("APGFormSize");
                }
            }
        }

        private void OnAPGOptionChanged(APGOption oldValue, APGOption newValue)
        {
            // Columns are rebuilt only when leaving or entering BrowseList or SQL, because
            // IsSelectableField depends on those two options. Detail to ExportAndImport keeps the
            // current columns.
            if (oldValue == APGOption.BrowseList || oldValue == APGOption.SQL || 
                newValue == APGOption.BrowseList  || newValue == APGOption.SQL)
            {
                InitColumnsCollection();
            }

            // Re-applying the current mode forces Page back to Window if the new option does not
            // allow Page.
            SetDisplayMode(APGDisplayMode);
            InitProgramDescription();
            InitFileName();
        }

        private void OnDataSourceIDXChanged()
        {
            InitProgramDescription();
            InitFileName();
            // Links must be rebuilt before columns, because InitColumnsCollection loads fields for
            // the selected links.
            InitLinksCollection();
            InitColumnsCollection();
        }

        public void InitDataForPrg(int CurrentItemIndex)
        {
            programIdx = CurrentItemIndex;
            DataSource = new ComponentElementReference(MagicObjects.File);
            // DataSource must exist before this assignment. With index 0 the name and file names
            // become empty, the columns become an empty collection, and the links are left as they
            // were.
            DataSourceIDX = 0;
            APGMode = APGMode.Auto;
            APGFormSize = APGFormSize.Character;
            invokedFrom = APGInvokedFrom.Design;
            // The program list is zero-based, hence CurrentItemIndex - 1.
            TaskHeader PRG = ProjectManager.Instance.GetPrgByIdx(CurrentItemIndex - 1);
            FolderISN = PRG.HeaderIsn;
            APGOption = APGOption.Detail;
            SetDisplayMode(APGDisplayMode.Window);
            SetTemplateFileName();
        }

        public void SetDisplayMode(APGDisplayMode value)
        {
            // Page display is refused for Detail, BrowseList and SQL. For example, asking for Page
            // while the option is SQL yields Window.
            if (value == APGDisplayMode.Page && (APGOption == APGOption.Detail ||APGOption == APGOption.BrowseList || APGOption == APGOption.SQL))
            {
                APGDisplayMode = APGDisplayMode.Window;
            }
            else
            {
                APGDisplayMode = value;
            }
        }

        public void SetTemplateFileName()
        {
            // The template name is always reset to empty.
            this.HTMLTemplateFile = "";
        }

        public void InitProgramDescription()
        {
            if (DataSourceIDX > 0)
            {
                // An option whose localized text is P and a table named T produce "P - T".
                ProgramName = String.Format("{0} - {1}",
                    GetProgramPrefix(APGOption),
                    GetTableName());
            }
            else
            {
                ProgramName = "";
            }
        }

        public string GetProgramPrefix(APGOption apgOption)
        {
            return new LocalizationEnumConverter(typeof(APGOption)).ConvertToString(apgOption);
        }

        public string GetTableName()
        {
            string tableName = "";

            if (DataSourceIDX > 0)
            {
                // The table name stays empty when the selected definition has no Dbh.
                DataSourceDBH dbh = (DataSourceDBH)((DataSourceDefinition)DataSource.ReferencedElement).Dbh;
                if (dbh != null)
                {
                    tableName = dbh.Element.Name;
                }
            }
            return tableName;
        }

        public void InitFileName()
        {
            FileName = "";
            HTMLFileName = "";

            if (DataSourceIDX > 0)
            {
                // Only ExportAndImport, CriteriaExport and SQL get a default name. A table Orders
                // under CriteriaExport gives FileName "Orders.txt"; under SQL it gives
                // HTMLFileName "Orders.html". Other options keep both names empty.
                if (APGOption == APGOption.ExportAndImport ||
                    APGOption == APGOption.CriteriaExport ||
                    APGOption == APGOption.SQL)
                {
                    if (APGOption == APGOption.SQL)
                    {
                        HTMLFileName = GetTableName() + ".html";
                    }
                    else
                    {
                        FileName = GetTableName() + ".txt";
                    }
                }
            }
            else
            {
                FileName = "";
            }
        }

        public void InitColumnsCollection()
        {
            DataElementCollectionManaged collection = new DataElementCollectionManaged(Log);

            if (DataSourceIDX > 0)
            {
                // Group 1 is the main data source, and each selected link takes the next group
                // number. startIdx is the number of columns already loaded, so FieldOrder keeps
                // counting across tables.
                int groupIDX = 1;
                int startIdx = 0;
                LoadTableFields(collection, this.DataSource, groupIDX, startIdx);

                // Requires LinksCollection to be set, as InitLinksCollection does whenever a data
                // source is selected.
                foreach (APGLink link in LinksCollection.Items)
                {
                    if (link.IsSelected)
                    {
                        groupIDX = groupIDX + 1;
                        startIdx = collection.Items.Count;
                        LoadTableFields(collection, link.ReferencedDataSource, groupIDX, startIdx);
                    }
                }
            }
            ColumnsCollection = collection;
        }

        public void InitLinksCollection()
        {
            DataElementCollectionManaged collection = new DataElementCollectionManaged(Log);

            if (DataSourceIDX > 0)
            {
                DataSourceDBH dbh = (DataSourceDBH)((DataSourceDefinition)DataSource.ReferencedElement).Dbh;

                if (dbh != null)
                {
                    // Links are numbered from 1 in foreign key order, and that Index is what the
                    // native side receives.
                    int linksCount = dbh.ForKeyCollection.Items.Count;
                    if (linksCount > 0)
                    {
                        APGLink link = null;
                        for (int i = 0; i < linksCount; i++)
                        {
                            ForeignKey key = (ForeignKey)dbh.ForKeyCollection.Items[i];
                            link = new APGLink(i + 1, key.Name, key.ReferencedDbh.ReferencedElementKey);

                            collection.Items.Add(link);
                        }
                    }
                }

                // Replaced whenever a data source is selected, even with an empty list when there
                // is no Dbh; at index 0 the old links remain.
                LinksCollection = collection;
            }
        }

        public void LoadTableFields(DataElementCollectionManaged columns, ComponentElementReference dataSource, int groupIDX, int startIdx)
        {
            APGField field = null;
            Fld tableField;
            // Counts only selectable fields, so they are numbered 1, 2, 3 and so on. Unselectable
            // fields are still added, with APGField's default index and order. For example, with
            // four fields of which the second is unselectable, the selectable ones get orders 1,
            // 2, 3, and a linked table then starts at 4 + 1 = 5.
            int selectedIndx = 0;

            DataSourceDBH dbh = (DataSourceDBH)((DataSourceDefinition)dataSource.ReferencedElement).Dbh;
            
            if (dbh == null)
                return;

            for (int i = 0; i < dbh.FldCollection.Items.Count; i++)
            {
                tableField = (Fld)dbh.FldCollection.Items[i];
                field = new APGField(tableField.Name, dataSource.ReferencedElementKey, groupIDX);

                if (IsSelectableField(tableField))
                {
                    selectedIndx++;
                    field.SelectedIndex = selectedIndx;
                    field.FieldOrder = startIdx + selectedIndx;
                }

                columns.Items.Add(field);
            }
        }

        public bool IsSelectableField(Fld field)
        {
            bool selectable = true;

            var fldStyle = (com.torrimex.util.FldStyle)field.PropList.GetPropertyValue(PropType.FieldStyle);

            // SQL excludes Memo fields, and BrowseList excludes fields styled as Button or
            // Listbox; every other combination is selectable.
            if ((APGOption == APGOption.SQL && field.Attr == StorageAttributeType.Memo) ||
                (APGOption == APGOption.BrowseList && (
                    fldStyle == com.torrimex.util.FldStyle.Button || fldStyle == com.torrimex.util.FldStyle.Listbox)))
            {
                selectable = false;
            }

            return selectable;
        }

        public int SelectedColumnsCount()
        {
            int count = 0;

            foreach (APGField column in ColumnsCollection.Items)
            {
                // A column counts as chosen only when its SelectedIndex is above zero.
                if (column.SelectedIndex > 0)
                {
                    count += 1;
                }
            }
            return count;
        }

        public void ConvertToDllElement(StudioDllWrapper.APG_ITEM dllElement)
        {
            StudioDllWrapper.COMPLEX_ISN dllDataSourceIsn;
            dllDataSourceIsn = new StudioDllWrapper.COMPLEX_ISN();
            DataSource.ReferencedElementKey.ConvertToDllElement(ref dllDataSourceIsn);

            // Enum values are narrowed to char for the native structure.
            dllElement.mode = (char)APGMode;
            dllElement.IsnFolder = FolderISN;
            StudioDllWrapper.COMPLEX_ISN dllIsnModel;
            dllIsnModel = new StudioDllWrapper.COMPLEX_ISN();

            // FormModel is a display index, translated here to the model folder ISN.
            dllIsnModel.ObjectIsn_ = ProjectManager.Instance.MainComponent.ModelsRepository.FolderCollection.DisplayIdx2Isn(this.FormModel);
            dllElement.IsnModel = dllIsnModel;
            dllElement.opt = (char)APGOption;
            dllElement.disp = (char)APGDisplayMode;
            dllElement.DispSize = (char)APGFormSize;
            // flds holds only the chosen columns, while FieldsVectorCount below holds every
            // column, chosen or not.
            dllElement.flds = SelectedColumnsCount();
            dllElement.dbNum = dllDataSourceIsn;
            dllElement.invokedFrom = (int)invokedFrom;
            dllElement.programIdx = programIdx;

            dllElement.FieldsVectorCount = ColumnsCollection.Items.Count;
            StudioDllWrapper.APG_FIELD_ITEM[] fieldsVector;
            fieldsVector = new StudioDllWrapper.APG_FIELD_ITEM[ColumnsCollection.Items.Count];
            int i = 0;
            foreach (APGField column in ColumnsCollection.Items)
            {
                fieldsVector[i] = new StudioDllWrapper.APG_FIELD_ITEM();
                fieldsVector[i].SelectedIndex = column.SelectedIndex;
                fieldsVector[i].FieldOrder = column.FieldOrder;
                column.DataSourceISN.ConvertToDllElement(ref fieldsVector[i].DataSourceISN);
                fieldsVector[i].GroupIDX = column.GroupIDX;
                i++;
            }
            // The filled array is marshalled into a pointer, with its length sent in
            // FieldsVectorCount.
            dllElement.FieldsVectorPtr = MarshalObject.ArrayToIntPtr(fieldsVector);

            dllElement.ForeignKeyVectorCount = LinksCollection.Items.Count;
            StudioDllWrapper.APG_LINK_ITEM[] linksVector;
            linksVector = new StudioDllWrapper.APG_LINK_ITEM[LinksCollection.Items.Count];
            i = 0;
            foreach (APGLink link in LinksCollection.Items)
            {
                linksVector[i] = new StudioDllWrapper.APG_LINK_ITEM();
                linksVector[i].Index = link.Index;
                linksVector[i].IsSelected = link.IsSelected;
                linksVector[i].IsValid = link.IsValid;
                i++;
            }
            dllElement.ForeignKeyVectorPtr = MarshalObject.ArrayToIntPtr(linksVector);

            // Only ProgramName and FileName are passed as text; the template name is sent empty
            // and the key as 0.
            dllElement.prg_dsc = ProgramName;
            dllElement.fil_nam = FileName;
            dllElement.templatefile_name = "";
            dllElement.key = 0;
        }

        /// // Simple version of INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                // Raised synchronously with the property's name, so handlers run before the setter
                // returns.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
