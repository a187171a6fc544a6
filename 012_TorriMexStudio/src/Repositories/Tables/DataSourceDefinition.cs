/*
 * Holds one data source definition as an editable repository item: ConvertFromDllElement fills it
 * from a native DBH_ITEM record and ConvertToDllElement writes it back. Most setters raise a
 * change notification only when the value really differs. The driver index in db selects an FMInfo
 * entry, and that entry decides the row identifier choices, the property model type and how
 * PositionIsn becomes the key and default-position references. CurrentDbhAsComplexIsn is the
 * shared parent of those references and of the XML parent locate key, so loading sets it before
 * them. The detailed DBH object is fetched lazily through ElementManager and released again by
 * ClearDbh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using com.torrimex.util;
using static TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.Builders;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Repositories.Tables.DB;
using TorriMex.Studio.Repositories.Tables.DB.Properties;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.CheckerResults;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources;

namespace TorriMex.Studio.Repositories.Tables
{
	public class DataSourceDefinition : RepositoryItem<DBH_ITEM>, IItemName, IPublicNameProperty, IPickListName
	{
		/// <summary>
		/// PositionIsn sentinel meaning no default position; UpdateKeyAndDefaultPosition then
		/// leaves the default position reference at 0.
		/// </summary>
		private const int DB_NULL_POSITION_ISN = -1;
		/// <summary>
		/// PositionIsn sentinel for positioning by row id; it maps to a default position reference
		/// Isn of 0 rather than a key Isn.
		/// </summary>
		private const int DB_POSITION_ROW_ID = -2;
		public ElementManager ElementManager;

		private string name;

		[ColumnProperties(LayoutWeight = 1, IsVisible = false, HeaderResourceKey = "Name_s", MaxLength = 30)]
		public string PickListName
		{
			get
			{
				// Qualifies the plain Name with the component identified by ComponentGlobalIsn, so
				// pick lists can tell apart same-named sources from different components.
				return ProjectManager.Instance.MainComponent.GetNameWithComponent(ComponentGlobalIsn, Name);
			}
		}

		[ColumnProperties(DisplayIndex = 1, IsVisible = true, MaxLength = 30)]
		[PropertyUsedInHashCode]
		public string Name
		{
			get { return name; }
			set
			{
				var oldName = Name;
				// Trailing blanks are trimmed before comparing, so setting "Orders  " over
				// "Orders" raises no notification; value must not be null because TrimEnd is
				// called on it.
				var newName = value.TrimEnd();
				if (!String.Equals(oldName, newName))
				{
					name = newName;
					OnPropertyChanged("Name");
				}
			}
		}

		private string dBName;

		[ColumnProperties(DisplayIndex = 2, IsVisible = true, MaxLength = 30, ColumnFactoryType = typeof(DbNameColumnFactory))]
		[PropertyUsedInHashCode]
		public string DBName
		{
			get
			{
				return dBName;
			}
			set
			{
				if (!String.Equals(dBName, value))
				{
					dBName = value;
					OnPropertyChanged("DBName");
				}
			}
		}

		private string database;

		[ColumnProperties(DisplayIndex = 3, ControlType = TorriMex.Studio.Builders.ControlTypes.TextBlock, IsVisible = true, zoomType = ZoomType.SelectDatabase)]
		[PropertyUsedInHashCode]
		public string Database
		{
			get { return database; }
			set
			{
				if (!String.Equals(database, value))
				{
					// Properties are cleared and the change delegate runs before the field is
					// updated, so the delegate still sees the old database in the field and the
					// new one as its argument. IsFileBasedDb is also notified because it is
					// computed from database.
					ClearProperties(true);
					PropertyChangeDelegate(this, "Database", value);
					database = value;
					OnPropertyChanged("Database");
					OnPropertyChanged("IsFileBasedDb");
				}
			}
		}

		private string publicName;

		[ColumnProperties(DisplayIndex = 4, IsVisible = true, MaxLength = 30)]
		[PropertyUsedInHashCode]
		public string PublicName
		{
			get { return publicName; }
			set
			{
				if (!String.Equals(publicName, value))
				{
					publicName = value;
					OnPropertyChanged("PublicName");
				}
			}
		}

		[ColumnProperties(DisplayIndex = 5, IsVisible = true, LayoutWeight = 3, MaxLength = 1000)]
		[PropertyUsedInHashCode]
		public override string Comment { get; set; }

		private string accessKey;

		[PropertyUsedInHashCode]
		public string AccessKey
		{
			get { return accessKey; }
			set
			{
				if (!String.Equals(accessKey, value))
				{
					accessKey = value;
					OnPropertyChanged("AccessKey");
				}
			}
		}

		/// <summary>
		/// Points at an index of this data source; UpdateKeyAndDefaultPosition sets its Isn from
		/// PositionIsn only when RowIdentifier is Index, otherwise it stays 0.
		/// </summary>
		ComponentElementReference dataSourceKeyElementReference = new ComponentElementReference(Property.MagicObjects.Key);

		[PropertyUsedInHashCode]
		public ComponentElementReference DataSourceKeyElementReference
		{
			get { return dataSourceKeyElementReference; }
			set { dataSourceKeyElementReference = value; }
		}

		/// <summary>
		/// Points at the default position index; it is set only for PhysicalRecordPointer row
		/// identifiers on drivers whose FMInfo.UseCount is above zero.
		/// </summary>
		ComponentElementReference defaultPositionElementReference =
			new ComponentElementReference(Property.MagicObjects.Key);

		[PropertyUsedInHashCode]
		public ComponentElementReference DefaultPositionElementReference
		{
			get { return defaultPositionElementReference; }
			set { defaultPositionElementReference = value; }
		}

		private int size;

		[PropertyUsedInHashCode]
		public int Size
		{
			get { return size; }
			set
			{
				if (size != value)
				{
					size = value;
					OnPropertyChanged("Size");
				}
			}
		}

		/// <summary>
		/// Raw position value from the native record, either an index Isn or one of the two
		/// sentinels above; it is interpreted only through UpdateKeyAndDefaultPosition.
		/// </summary>
		public int PositionIsn { get; set; }
		private int arraySize;

		[PropertyUsedInHashCode]
		public int ArraySize
		{
			get
			{
				return arraySize;
			}
			set
			{
				if (arraySize != value)
				{
					arraySize = value;
					OnPropertyChanged("ArraySize");
				}
			}
		}

		DBHRowIdentifier rowIdentifier;

		[PropertyUsedInHashCode]
		public DBHRowIdentifier RowIdentifier
		{
			get { return rowIdentifier; }
			set
			{
				if (rowIdentifier != value)
				{
					rowIdentifier = value;
					// Both references depend on the row identifier, so they are recomputed before
					// listeners learn of the change.
					UpdateKeyAndDefaultPosition();
					OnPropertyChanged("RowIdentifier");
				}
			}
		}

		static readonly DBHRowIdentifier[] sqlRowIdentifierOptions =
		{
		  DBHRowIdentifier.PhysicalRecordPointer,
		  DBHRowIdentifier.SqlIntegerProperty
		};

		static readonly DBHRowIdentifier[] basicRowIdentifierOptions =
		{
			DBHRowIdentifier.PhysicalRecordPointer,
			DBHRowIdentifier.Index
		};

		public List<object> RowIdentifierOptions
		{
			get 
			{
				// The driver enum value is used directly as an index into FMInfoCollection, so db
				// must match an existing entry before this is read.
				if (((FMInfo)FmInfoManager.FMInfoCollection[(int)db]).SqlNoRowId)
				{
					// Drivers flagged SqlNoRowId offer an SQL integer property instead of an index
					// as row identifier; a new list is built on every read.
					return sqlRowIdentifierOptions.Cast<object>().ToList();
				}

				return basicRowIdentifierOptions.Cast<object>().ToList();
			}
		}

		UseSQLCursor useSqlCursor;

		[PropertyUsedInHashCode]
		public UseSQLCursor UseSqlCursor
		{
			get
			{
				return useSqlCursor;
			}
			set
			{
				if (useSqlCursor != value)
				{
					useSqlCursor = value;
					OnPropertyChanged("UseSqlCursor");
				}
			}
		}

		public DriverDB db { get; set; }

		Encr encr;

		[PropertyUsedInHashCode]
		public Encr Encr
		{
			get { return encr; }
			set
			{
				if (encr != value)
				{
					encr = value;
					OnPropertyChanged("Encr");
				}
			}
		}

		DBHCache cache;

		[PropertyUsedInHashCode]
		public DBHCache Cache
		{
			get
			{
				return cache;
			}
			set
			{
				if (cache != value)
				{
					cache = value;
					OnPropertyChanged("Cache");
				}
			}
		}

		/// <summary>
		/// Computed once from every DBHCache value, so adding an enum member adds it to the choices
		/// automatically.
		/// </summary>
		static readonly DBHCache[] cacheStrategyOptions = Enum.GetValues(typeof(DBHCache)).Cast<DBHCache>().ToArray();
		public List<Object> CacheStrategyOptions
		{
			get { return cacheStrategyOptions.Cast<Object>().ToList(); }
		}

		Resident resident;

		[PropertyUsedInHashCode]
		public Resident Resident
		{
			get
			{
				return resident;
			}
			set
			{
				if (resident != value)
				{
					resident = value;
					OnPropertyChanged("Resident");
				}
			}
		}

		public List<Object> ResidentOptions
		{
			get
			{
				// XML sources get the same choices as others except Permanent.
				if (IsXmlSource)
					return xmlResidentOptions.Cast<Object>().ToList();
				return basicResidentOptions.Cast<Object>().ToList();
			}
		}

		static readonly Resident[] xmlResidentOptions = {
			Resident.Off,
			Resident.Shared,
			Resident.Private
		};

		static readonly Resident[] basicResidentOptions =
		{
			Resident.Off,
			Resident.Shared,
			Resident.Private,
			Resident.Permanent
		};

		CheckExist checkExist;

		[PropertyUsedInHashCode]
		public CheckExist CheckExist
		{
			get { return checkExist; }
			set
			{
				if (checkExist != value)
				{
					checkExist = value;
					OnPropertyChanged("CheckExist");
				}
			}
		}

		DbDelUpdMode delUpdMode;

		[PropertyUsedInHashCode]
		public DbDelUpdMode DelUpdMode
		{
			get { return delUpdMode; }
			set
			{
				if (delUpdMode != value)
				{
					delUpdMode = value;
					OnPropertyChanged("DelUpdMode");
				}
			}
		}

		static readonly DbDelUpdMode[] delUpdModeOptions = {
			DbDelUpdMode.AuomaticClientCach,
			DbDelUpdMode.AutomaticCache,
			DbDelUpdMode.ClientCache,
			DbDelUpdMode.Cache,
			DbDelUpdMode.OnServer
		};

		public List<Object> DelUpdModeOptions
		{
			get { return delUpdModeOptions.Cast<Object>().ToList(); }
		}

		string databaseInformation;

		[PropertyUsedInHashCode]
		public string DatabaseInformation
		{
			get { return databaseInformation; }
			set
			{
				if (!String.Equals(databaseInformation, value))
				{
					databaseInformation = value;
					OnPropertyChanged("DatabaseInformation");
				}
			}
		}

		string owner;

		[PropertyUsedInHashCode]
		public string Owner
		{
			get { return owner; }
			set
			{
				if (!String.Equals(owner, value))
				{
					owner = value;
					OnPropertyChanged("Owner");
				}
			}
		}

		public char Uninherited { get; set; }

		public int meta_tree_size { get; set; }
		public int ViewCompoundNodeIsn { get; set; }

		public int XML_ParentLocateIndex_Isn { get; set; }
		/// <summary>
		/// Identity of this data source shared as Parent by the key references, so they resolve
		/// relative to this DBH.
		/// </summary>
		ComplexIsn currentDbhAsComplexIsn = new ComplexIsn(Property.MagicObjects.File);
		public ComplexIsn CurrentDbhAsComplexIsn
		{
			get
			{
				return currentDbhAsComplexIsn;
			}
			private set
			{
				// Only the Isn is copied into the existing instance, keeping the object that
				// references already hold as parent.
				if (currentDbhAsComplexIsn.Isn != value.Isn)
				{
					currentDbhAsComplexIsn.Isn = value.Isn;
				}
			}
		}

		ComplexIsn xmlParentLocateKey = new ComplexIsn(Property.MagicObjects.Key);

		[PropertyUsedInHashCode]
		public ComplexIsn XmlParentLocateKey
		{
			get { return xmlParentLocateKey; }
			set
			{
				if (xmlParentLocateKey.Isn != value.Isn)
				{
					// The int mirror XML_ParentLocateIndex_Isn is what ConvertToDllElement writes
					// back, so it is updated together with the key; the parent is reasserted in
					// case it was lost.
					XML_ParentLocateIndex_Isn = xmlParentLocateKey.Isn = value.Isn;
					xmlParentLocateKey.Parent = currentDbhAsComplexIsn;
					OnPropertyChanged("XmlParentLocateKey");
				}
			}
		}

		public bool modify { get; set; }
		public bool Loaded { get; set; }

		public bool IsXmlSource { get; set; }
		public bool IsIsamSource { get; set; }
		public bool DbAllowDbName { get; set; }
		public bool FMAllowNull { get; set; }

		private TableType tableType;

		[PropertyUsedInHashCode]
		public TableType TableType
		{
			get
			{
				return tableType;
			}
			set
			{
				if (tableType != value)
				{
					tableType = value;
					OnPropertyChanged("TableType");
				}
			}
		}

		static readonly TableType[] tableTypeOptions = Enum.GetValues(typeof(TableType)).Cast<TableType>().ToArray();

		public List<Object> TableTypeOptions
		{
			get { return tableTypeOptions.Cast<Object>().ToList(); }
		}

		private bool hasHint;

		[PropertyUsedInHashCode]
		public bool HasHint
		{
			get
			{
				return hasHint;
			}
			set
			{
				if (hasHint != value)
				{
					hasHint = value;
					OnPropertyChanged("HasHint");
				}
			}
		}

		private string hintText;

		[PropertyUsedInHashCode]
		public string HintText
		{
			get { return hintText; }
			set
			{
				if (!String.Equals(hintText, value))
				{
					hintText = value;
					OnPropertyChanged("HintText");
				}
			}
		}

		private string xsdSchemaFile;

		[PropertyUsedInHashCode]
		public string XsdSchemaFile
		{
			get { return xsdSchemaFile; }
			set
			{
				if (!String.Equals(xsdSchemaFile, value))
				{
					xsdSchemaFile = value;
					OnPropertyChanged("XsdSchemaFile");
				}
			}
		}

		private string rootElementName;

		[PropertyUsedInHashCode]
		public string RootElementName
		{
			get { return rootElementName; }
			set
			{
				if (!String.Equals(rootElementName, value))
				{
					rootElementName = value;
					OnPropertyChanged("RootElementName");
				}
			}
		}

		private string viewMainElementName;

		[PropertyUsedInHashCode]
		public string ViewMainElementName
		{
			get { return viewMainElementName; }
			set
			{
				if (!String.Equals(viewMainElementName, value))
				{
					viewMainElementName = value;
					OnPropertyChanged("ViewMainElementName");
				}
			}
		}

		FMInfoManager fmInfoManager;
		public FMInfoManager FmInfoManager
		{
			get
			{
				if (fmInfoManager == null)
					fmInfoManager = ProjectManager.Instance.FMInfoManager;
				return fmInfoManager;
			}
		}

		DBHBase dbh;
		public DBHBase Dbh
		{
			get
			{
				if (dbh == null)
					dbh = ElementManager == null ? null : (DBHBase)ElementManager.GetItemDetails(this);
				return dbh;
			}
			set
			{
				dbh = value;
			}
		}
		public bool IsInnerDataSource { get; set; }

		public DataSourceDefinition(ElementManager elementManager)
		{
			ElementManager = elementManager;
		}

		public DataSourceDefinition()
		{
		}
		public override int HeaderIsn { get; set; }
		public override void ExecuteChecker(ICheckerResultNode currentResultsNode, List<NavigationHintBase> navigationHints)
		{
			// The hint list is copied before the header tab hint is added, so the DBH checker
			// receives the original navigation path while the base checks navigate to the
			// DataSourceHeader tab.
			List<NavigationHintBase> subHints = new List<NavigationHintBase>(navigationHints);

			navigationHints.Add(new NavigateInTabbedPresenterHint("DataSourceHeader"));
			base.ExecuteChecker(currentResultsNode, navigationHints);

			Dbh.ExecuteChecker(currentResultsNode, subHints);
		}

		protected override void ConvertFromDllElement(DBH_ITEM data)
		{
			// Identity and parent links are set first; db and PositionIsn are assigned before
			// rowIdentifier because UpdateKeyAndDefaultPosition reads all three. Backing fields
			// are used below so loading raises no notifications and skips the Database setter's
			// ClearProperties.
			currentDbhAsComplexIsn.Isn = Isn = data.isn;

			xmlParentLocateKey.Parent = currentDbhAsComplexIsn;

			db = (DriverDB)data.db;
			PositionIsn = data.position_isn;
			rowIdentifier = (DBHRowIdentifier)data.row_identifier;
			UpdateKeyAndDefaultPosition();
			defaultPositionElementReference.ReferencedElementKey.Parent = currentDbhAsComplexIsn;
			RegisterValueSetterCallback(x => ((DataSourceDefinition)x).DefaultPositionElementReference);
			dataSourceKeyElementReference.ReferencedElementKey.Parent = currentDbhAsComplexIsn;
			RegisterValueSetterCallback(x => ((DataSourceDefinition)x).DataSourceKeyElementReference);
			name = data.name;
			dBName = data.dataSourceName;
			database = data.database;
			HeaderIsn = data.Isn_Folder;
			publicName = data.public_name;
			// The native comment is a character buffer; it is turned into a string and passed
			// through StringUtils.GetUnicodeString.
			Comment = StringUtils.GetUnicodeString(new String(data.Comment));
			accessKey = data.accessKey;
			databaseInformation = data.databaseInformation;
			owner = data.owner;
			xsdSchemaFile = data.xsdSchemaFile;
			rootElementName = data.rootElementName;
			// The native pointer is read and freed here, so data.viewMainElementName must not be
			// used after this line.
			viewMainElementName = MarshalObject.UnmarshalAndFreeAnsi(data.viewMainElementName);
			arraySize = data.array_size;
			useSqlCursor = (UseSQLCursor)data.use_sql_cursor;
			encr = (Encr)data.encr;
			cache = (DBHCache)data.cache;
			resident = (Resident)data.resident;
			checkExist = (CheckExist)data.check_exist;
			delUpdMode = (DbDelUpdMode)data.del_upd_mode;
			Uninherited = data.Uninherited;
			meta_tree_size = data.meta_tree_size;
			ViewCompoundNodeIsn = data.ViewCompoundNodeIsn;
			// Key and int mirror receive the same value, matching the invariant kept by the
			// XmlParentLocateKey setter.
			xmlParentLocateKey.Isn = XML_ParentLocateIndex_Isn = data.XML_ParentLocateIndex_Isn;
			modify = data.modify;
			Loaded = data.Loaded;
			IsXmlSource = data.isXmlSource;
			IsIsamSource = data.isIsamSource;
			DbAllowDbName = data.DbAllowDbName;
			FMAllowNull = data.FMAllowNull;
			tableType = (TableType)data.tableType;
			hasHint = data.hasHint;
			hintText = data.hintText;
			ComponentGlobalIsn = data.ComponentGlobalIsn;
			IsInnerDataSource = data.IsInnerDataSource;
		}

		protected override void ConvertToDllElement(DBH_ITEM data)
		{
			data.isn = Isn;
			data.name = Name;
			data.dataSourceName = DBName;
			data.database = Database;
			data.Isn_Folder = HeaderIsn;
			data.public_name = PublicName;
			// Comment must be non-null and no longer than data.Comment, otherwise CopyTo throws;
			// buffer characters past Comment.Length keep their previous contents.
			Comment.CopyTo(0, data.Comment, 0, Comment.Length);
			data.accessKey = AccessKey;
			data.databaseInformation = DatabaseInformation;
			data.owner = Owner;
			data.xsdSchemaFile = XsdSchemaFile;
			data.rootElementName = RootElementName;
			// Allocates an unmanaged ANSI copy (IntPtr.Zero for a null name) that the record now
			// owns and that must be freed with FreeCoTaskMem or an equivalent.
			data.viewMainElementName = Marshal.StringToCoTaskMemAnsi(ViewMainElementName);
			data.position_isn = PositionIsn;
			data.array_size = ArraySize;
			// Enums are narrowed to char for the native record, the reverse of the casts made when
			// loading.
			data.row_identifier = (char)RowIdentifier;
			data.use_sql_cursor = (char)UseSqlCursor;
			data.db = (char)db;
			data.encr = (char)Encr;
			data.cache = (char)Cache;
			data.resident = (char)Resident;
			data.check_exist = (char)CheckExist;
			data.del_upd_mode = (char)DelUpdMode;
			data.Uninherited = Uninherited;
			data.meta_tree_size = meta_tree_size;
			data.ViewCompoundNodeIsn = ViewCompoundNodeIsn;
			data.XML_ParentLocateIndex_Isn = XML_ParentLocateIndex_Isn;
			data.modify = modify;
			data.Loaded = Loaded;
			data.isXmlSource = IsXmlSource;
			data.isIsamSource = IsIsamSource;
			data.DbAllowDbName = DbAllowDbName;
			data.FMAllowNull = FMAllowNull;
			data.tableType = (char)TableType;
			data.hasHint = HasHint;
			data.hintText = HintText;
		}

		public override ModelType PropertyListModel
		{
			get
			{
				var fmInfo = (FMInfo)FmInfoManager.FMInfoCollection[(int)db];
				// An XML source wins even over an SQL driver; anything neither XML nor SQL uses
				// the memory/ISAM model.
				if (IsXmlSource)
					return ModelType.DatasourceXml;

				if (fmInfo.IsSQLTable)
					return ModelType.DatasourceSql;

				return ModelType.DatasourceMemoryisam;
			}
		}

		public override PropertyWithBindingFactory PropertyFactory
		{
			get
			{
				// Created on first use and reused afterwards.
				if (propertyFactory == null)
					propertyFactory = new DataSourceDefinitionPropertyFactory(this);

				return propertyFactory;
			}
		}

		public override string PropertyListTitle
		{
			get
			{
				return TorriMex.Studio.Properties.Resources.DataSourcePropertyListTitle_s + Name;
			}
		}

		public override PropertiesViewModel CreatePropertiesViewModel()
		{
			return new DataSourcePropertiesViewModel(this);
		}

		public override ValidationRulesSet CreateValidationRulesSet()
		{
			return new DataSourceValidationRulesSet(this);
		}

		/// <summary>
		/// Both references are reset to 0 first, so only the matching case leaves a value. Example:
		/// PhysicalRecordPointer with UseCount 3 and PositionIsn 7 gives default 7 and key 0;
		/// PositionIsn -1 or -2 gives both 0; Index with PositionIsn 5 gives key 5 and default 0;
		/// UseCount 0 gives both 0.
		/// </summary>
		private void UpdateKeyAndDefaultPosition()
		{
			var fmInfo = (FMInfo)FmInfoManager.FMInfoCollection[(int)db];
			dataSourceKeyElementReference.ReferencedElementKey.Isn = defaultPositionElementReference.ReferencedElementKey.Isn = 0;
			if (rowIdentifier == DBHRowIdentifier.PhysicalRecordPointer && fmInfo.UseCount > 0)
			{
				if (PositionIsn == DB_POSITION_ROW_ID)
				{
					defaultPositionElementReference.ReferencedElementKey.Isn = 0;
				}
				else if (PositionIsn != DB_NULL_POSITION_ISN)
				{
					defaultPositionElementReference.ReferencedElementKey.Isn = PositionIsn;
				}
			}
			else if (rowIdentifier == DBHRowIdentifier.Index)
			{
				dataSourceKeyElementReference.ReferencedElementKey.Isn = PositionIsn;
			}
		}

		/// <summary>
		/// True for an XML flag or XML driver, or for the Client driver once a database name is
		/// set; an empty or null database keeps Client non-file-based.
		/// </summary>
		public bool IsFileBasedDb => IsXmlSource || db == DriverDB.XML || (db == DriverDB.Client && !String.IsNullOrEmpty(database));

		/// <summary>
		/// Closes the cached DBH and drops it so the next Dbh read fetches fresh details from
		/// ElementManager; it does nothing when nothing is cached.
		/// </summary>
		public void ClearDbh()
		{
			if (dbh != null)
			{
				dbh.Close();
				dbh = null;
			}
		}
	}
}
