/*
 * Loads a data source definition from the native engine and keeps several collections that all
 * share the engine handle and the data source's Isn: columns, keys, foreign keys, index segments,
 * foreign key segments and the XML property tree. DBHBase owns the column collection and its size
 * figures. DataSourceDBH adds the other collections and extends Open, SpecificInitData and Close
 * by calling the base first. The constructor builds every collection before opening and
 * initialising them. ExecuteChecker runs the column, index and foreign key checks in turn, each
 * with its own navigation hint path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Tables.DB;
using TorriMex.Studio.Repositories.Tables.DB.Columns;
using TorriMex.Studio.Repositories.Tables.DB.ForeignKeys;
using TorriMex.Studio.Repositories.Tables.DB.Keys;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Validation.CheckerResults;
using com.torrimex.util;
using System.Runtime.InteropServices;

namespace TorriMex.Studio.DataSource
{
    /// <summary>
    /// Full data source handler: on top of the columns it loads keys, foreign keys, their segment
    /// lists and, for XML databases, the property sync tree.
    /// </summary>
    public class DataSourceDBH : DBHBase
    {
        public DataElementCollection KeyCollection { get; set; }
        public DataElementCollection ForKeyCollection { get; set; }
        public DataElementCollection IndexSegCollection { get; set; }
        public DataElementCollection ForKeySegCollection { get; set; }
        public DataElementTree<PropSync> PropSyncTree { get; set; }
        const Int32 MAX_PATH = 260;
        const Int32 FILE_NAME_SIZE = (MAX_PATH + 1);
        /// <summary>
        /// True only when the property sync tree has a root that carries data. SpecificInitData
        /// fills that tree only for databases the environment marks as XML.
        /// </summary>
        public bool IsXMLSource
        {
            get
            {
                if (PropSyncTree.Root != null && PropSyncTree.Root.Data != null)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Looks up the file manager info for this data source's database driver, using the driver
        /// value as the index into the project's FMInfo collection.
        /// </summary>
        public FMInfo FmInfo
        {
            get { return (FMInfo)ProjectManager.Instance.FMInfoManager.FMInfoCollection[(int)Element.db]; }
        }
        
        public DataSourceDBH(DataSourceDefinition dataSourceDefinition, SetDirtyDelegate setDirtyDelegate) 
            : base(() => dataSourceDefinition, dataSourceDefinition.Isn, setDirtyDelegate)
        {
            // Each collection gets a factory that makes its element bound to this handler, plus
            // the shared log and dirty callback.
            KeyCollection = new DataElementCollection((a, b) => new Key(this), Log, setDirtyDelegate);
            ForKeyCollection = new DataElementCollection((a, b) => new ForeignKey(this), Log, setDirtyDelegate);
            IndexSegCollection = new DataElementCollection((a, b) => new IndexSegColumns(this), Log, setDirtyDelegate);
            ForKeySegCollection = new DataElementCollection((a, b) => new ForeignKeySegmentColumns(this), Log, setDirtyDelegate);
            PropSyncTree = new DataElementTree<PropSync>(Log, new DefaultDataElementFactory<PropSync>()); ;
            // Open must follow the collection creation above, since it opens every one of them
            // against the engine handle.
            Open();
            InitData();
        }

        public override void Open()
        {
            IntPtr resView = IntPtr.Zero;
            // Loaded records whether the engine found and loaded the object. The buffer returned
            // in resView is freed in the finally block even if a collection fails to open.
            Loaded = StudioDllWrapper.Instance.OpenAndLoadObjectInCollection(Handle, (Int32)DllObjectType, Isn, out resView);
            try
            {
                // The base opens the column collection first; the other collections then open with
                // the same handle and Isn, differing only by object type.
                base.Open();
                KeyCollection.Open(Handle, Isn, DllObjectType.KEY);
                ForKeyCollection.Open(Handle, Isn, DllObjectType.FOR_KEY);
                IndexSegCollection.Open(Handle, Isn, DllObjectType.IndexSegment);
                ForKeySegCollection.Open(Handle, Isn, DllObjectType.ForKeySegment);
                PropSyncTree.Open(Handle, Isn, DllObjectType.MetaTreeObject);
            }
            finally
            {
                Marshal.FreeHGlobal(resView);
            }
        }

        internal override void SpecificInitData()
        {
            base.SpecificInitData();
            KeyCollection.InitData();
            ForKeyCollection.InitData();
            IndexSegCollection.InitData();
            ForKeySegCollection.InitData();
            // The property tree is filled only for XML databases, so IsXMLSource stays false
            // otherwise.
            if (StudioEnvironment.EnvironmentDatabaseCollection.IsXmlDatabase(Element.Database))
                PropSyncTree.InitData(true, true, null);
        }

        public override void Close()
        {
            // The base Close clears each column's properties and closes the column collection
            // before the remaining collections are closed.
            base.Close();
            KeyCollection.Close();
            ForKeyCollection.Close();
            IndexSegCollection.Close();
            ForKeySegCollection.Close();
            PropSyncTree.Close();
        }

        /// <summary>
        /// Index is one based, so display index 1 returns the first key's name. An index above the
        /// key count returns an empty name instead of reading the list.
        /// </summary>
        public string GetKeyNamebyDisplayIndex(Int32 Index)
        {
            if (Index > KeyCollection.Items.Count)
                return "";

            return ((Key)KeyCollection.Items[Index - 1]).Name;
        }

        public string ConvertNameToDataSourceName(string name, int length)
        {
            // The cut keeps no more than the requested length, no more than FILE_NAME_SIZE (261)
            // characters, and no more than the name has. For example, "My Table Name" with length
            // 5 becomes "My_Ta" once spaces turn into underscores.
            int size = Math.Min(Math.Min(length, FILE_NAME_SIZE), name.Length);
            return name.Substring(0, size).Replace(' ', '_');
        }

        public override void ExecuteChecker(ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints)
        {
            // Results refer to the data source through a complex Isn built from the file magic
            // object, this Isn and the component global Isn.
            ComponentElementReference databaseCompReference = new ComponentElementReference(new ComplexIsn(MagicObjects.File, Isn, Element.ComponentGlobalIsn));

            navigationHints.Add(new NavigateInCompositePresenterHint("DataSourceDetails"));
            // The caller's list gains the details presenter step. The base receives a copy because
            // it appends a Columns tab hint that must not leak into the later checks.
            var currentHints = new List<NavigationHintBase>(navigationHints);
            base.ExecuteChecker(currentResultsNode, currentHints);

            DbIndexManager dbIndexManager = new DbIndexManager();
            dbIndexManager.DbhReference = databaseCompReference;
            dbIndexManager.DataElementCollection = IndexSegCollection;
            dbIndexManager.KeyCollection = KeyCollection;
            // Index checks get a fresh copy of the shared path plus the Indexes tab.
            currentHints = new List<NavigationHintBase>(navigationHints);
            currentHints.Add(new NavigateInTabbedPresenterHint(Properties.Resources.Indexes_s));
            dbIndexManager.ExecuteChecker(currentResultsNode, currentHints);

            DbForKeyManager dbFkManager = new DbForKeyManager();
            dbFkManager.DbhReference = databaseCompReference;
            dbFkManager.ForKeyCollection = ForKeyCollection;
            dbFkManager.DataElementCollection = ForKeySegCollection;
            // The foreign key check uses the caller's own list, so the ForeignKeys tab hint stays
            // in that list after the call returns.
            navigationHints.Add(new NavigateInTabbedPresenterHint(Properties.Resources.ForeignKeys_s));
            dbFkManager.ExecuteChecker(currentResultsNode, navigationHints);
        }
    }

    /// <summary>
    /// Base handler shared by data source kinds: holds the Isn, the engine load flag and the column
    /// collection, and runs the column checks.
    /// </summary>
    public abstract class DBHBase : SingleElementManager<DataSourceDefinition>, IValidatable
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public int Isn { get; set; }

        public bool Loaded { get; set; }

        public DataElementCollection FldCollection { get; set; }

        public override log4net.ILog Log
        {
            get { return log; }
        }

        public Int32 MetaTreeSize
        {
            get
            {
                return Element.meta_tree_size;
            }
        }

        /// <summary>
        /// Sums the stored width of fixed-length columns only. For each field whose storage type
        /// has LengthVar 0, it adds the field length plus the type's lengthAdd. For example,
        /// lengths 10 and 4 with lengthAdd 0 and 1 give 15; variable-length columns add nothing.
        /// </summary>
        public Int32 DataSourceSize
        {
            get
            {
                Int32 size = 0;
                foreach (Fld fld in FldCollection.Items)
                {
                    StorageType type = ProjectManager.Instance.StorageTypeTable[(Int32)fld.PropList.Storage];
                    if (type.LengthVar == 0)
                        size += (Int32)fld.PropList.Length + type.lengthAdd;
                }
                return size;
            }
        }

        public DriverDB Db
        {
            get
            {
                return Element.db;
            }
        }

        public DBHBase(SingleElementManager<DataSourceDefinition>.CreateNewElementDelegate createNewElementDelegate, int isn, SetDirtyDelegate setDirtyDelegate)
            : base(createNewElementDelegate, DllObjectType.DataSourceObject, log)
        {
            // Isn is set before the collection is created; Open later uses it to find this data
            // source's columns.
            Isn = isn;

            FldCollection = new DataElementCollection((a, b) => new Fld(this), Log, setDirtyDelegate);
        }

        public override void Open()
        {
            FldCollection.Open(Handle, Isn, DllObjectType.FLD);
        }

        internal override void SpecificInitData()
        {
            FldCollection.InitData();
        }

        public override void Close()
        {
            // Each column's properties are cleared before the collection itself is closed.
            foreach(ITableElement fld in FldCollection.Items)
            {
                ((IPropertyListContainer)fld).ClearProperties(false);
            }
            FldCollection.Close();
        }

        public ValidationResult Validate(string path, object value, bool isForPicklist)
        {
            throw new NotImplementedException();
        }

        public ValidationRulesSet ValidationRulesSet
        {
            get { throw new NotImplementedException(); }
        }

        public System.ComponentModel.TypeConverter GetTypeConverter(IValidationId validationId)
        {
            throw new NotImplementedException();
        }

        public virtual void ExecuteChecker(ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints)
        {
            // Adds the Columns tab hint to the list it receives, then runs the column manager over
            // FldCollection against the main component.
            navigationHints.Add(new NavigateInTabbedPresenterHint(Properties.Resources.Columns_s));
            new DbColumnsManager(ProjectManager.Instance.MainComponent) { DataElementCollection = FldCollection }.ExecuteChecker(currentResultsNode, navigationHints);
        }
    }
}
