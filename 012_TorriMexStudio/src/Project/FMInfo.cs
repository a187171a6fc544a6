/*
 * Holds the capabilities and settings of one native file-manager entry. ConvertFromDllElement
 * copies them from a StudioDllWrapper.FM_ITEM, and ConvertToDllElement writes them back. Flag sets
 * are kept as raw int bitmasks in FileInfoFlags, SQLFlags, ISAMFlags and UserFlags, and the
 * read-only boolean properties decode single bits from them with the nested enums. The native
 * Storage pointer block is read into the FMStorage array only when the item reports at least one
 * field, and it is released afterwards. Some enum names repeat across groups with different bit
 * values, so each enum must be tested against its own field.
 */
using System;
using System.Runtime.InteropServices;
using log4net;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Project
{
	public class FMInfo : TableDataElementBase<StudioDllWrapper.FM_ITEM>
	{
        public const int DB_MAX_NON_ALPHA_LEN = 40;
        
        /// <summary>
        /// Bits tested against FileInfoFlags, except InfoAllowNullMask, which AllowNull tests
        /// against UserFlags. Its value 0x2 equals KnowsDef, so the two stay apart only because
        /// they are read from different fields.
        /// </summary>
        [Flags]
        public enum FMFlags
        {
            /// <summary>
            /// file type is fileInfoflags ISAM
            /// </summary>
            TypeIsam            = 0x0001,
            /// <summary>
            /// the definition of the file is known.
            /// </summary>
            KnowsDef            = 0x0002,
            /// <summary>
            /// the ISAM driver knows how to handle two-way keys.
            /// </summary>
            KnowsTwoWayKeys     = 0x0004,
            ForceSuffix         = 0x0008,
            StrSigned           = 0x0010,
            FlipHebrew          = 0x0020,
            SortUseMagic        = 0x0040,
            PosChgOnUpd         = 0x0080,
            KnowsAlter          = 0x0100,
            /// <summary>
            /// supports real nested transactions (start/commit/abort).
            /// </summary>
            SupportNestedTrans  = 0x0200,
            SegFldLenMustEq     = 0x0400,
            HardlockInHook      = 0x0800,
            UniqueIndexName     = 0x1000,
            NoSpaceName         = 0x2000,
            SetReadTransaction  = 0x4000,
            /// <summary>
            /// Key pointing to single record, does not have a duplicates-flag
            /// </summary>
            SupportUniqueKey    = 0x8000,
            /// <summary>
            /// convert Storage 1,2,6 to storage 5,6,7
            /// </summary>
            CnvStorageDigits    = 0x010000,
            /// <summary>
            /// info that file has null support
            /// </summary>
            InfoAllowNullMask   = 0x000002,
            /// <summary>
            /// Is ISAM null support
            /// </summary>
            IsamNullSupportFlag = 0x800000
        };

        /// <summary>
        /// Bits tested against ISAMFlags. VarFlag decides the table kind in reverse: IsSQLTable is
        /// true when this bit is clear. SupportUnicode and OpenFileInTran have different values
        /// here than the same names in SqlFlags.
        /// </summary>
        [Flags]
        public enum IsamFlags
        {
            VarFlag                 = 0x0001,
            KeyBufFlag              = 0x0002,
            RecBufFlag              = 0x0004,
            StoreLoadFlag           = 0x0008,
            CmprsVarLenFlag         = 0x0010,
            OrgBufFlag              = 0x0020,
            CopyMapFlag             = 0x0040,
            ReduceMapFlag           = 0x0080,
            MultiSegNegAtEndFlag    = 0x0100,
            NoKeyBufFlag            = 0x0200,
            PrimaryKeyFlag          = 0x0400,
            MultiSegOnlyStrFlag     = 0x0800,
            MustLckBefrModfFlag     = 0x1000,
            SupportSingleMemoFlag   = 0x2000,
            KnowsAccess             = 0x4000,
            TransWrite              = 0x8000,
            KeyForVarLenFlag        = 0x010000,
            SupportAccssKeyFlag     = 0x040000,
            SortPosBtrv             = 0x080000,
            SupportKeyFldNames      = 0x100000,
            NoIntOpenInTrans        = 0x200000,
            PrimaryIsModifUniQ      = 0x400000,
            NullSupportFlag         = 0x800000,
            ChangesKeyBufFlag       = 0x1000000,
            OpenFileInTran	        = 0x2000000,
            SupportUnicode          = 0x4000000,
            NoLockFile              = 0x8000000,
            ForceDbName             = 0x10000000,
        };

        /// <summary>
        /// Header bits tested against FileInfoFlags, on a bit that FMFlags leaves free.
        /// </summary>
        [Flags]
        public enum HeaderAttribute
        {
            /// <summary>
            /// the file is quasi-static: its rows are not changed at run time.
            /// </summary>
            QUASI_STATIC        = 0x020000,
        };

        /// <summary>
        /// Further bits tested against ISAMFlags, on the bit that IsamFlags leaves free.
        /// </summary>
        [Flags]
        public enum ISAMAttribute
        {
            /// <summary>
            /// the file's DB name can be changed (a column DbName is allowed) even when quasi-static.
            /// </summary>
            DBNC                = 0x020000,
        };

        /// <summary>
        /// Bits tested against SQLFlags. SupportsUnicode reads SupportUnicode (0x1000) from here
        /// only when IsSQLTable is true.
        /// </summary>
        [Flags]
        public enum SqlFlags
        {
            NoAutoCommit            = 0x0001,
            NoInsertInDSql          = 0x0002,
            NoDbPrefixInDSql        = 0x0004,
            NoGwSort                = 0x0008,
            NoChgRng                = 0x0010,
            NoLimitTo               = 0x0020,
            OpenFileInTran          = 0x0040,
            NoRowLevelLocking       = 0x0080,
            NoUpdateWithOrderBy     = 0x0100,
            NoUpdateWithKoin        = 0x0200,
            NoRowId                 = 0x0400,
            CanSortOuterJoin        = 0x0800,
            SupportUnicode          = 0x1000,
        };

        /// <summary>
        /// Identity of the entry, taken from the native isn on load and written back on save.
        /// </summary>
        public override int Isn { get; set; }
		public override int HeaderIsn { get; set; }
		public int UseCount { get; set; }
		public bool Init { get; set; }
		public string Name { get; set; }
		public string Welcome { get; set; }

        public int FromVersion { get; set; }
		public int ToVersion { get; set; }
        
		/// <summary>
		/// Raw bitmasks exactly as the native side supplies them. They are stored unchanged and
		/// interpreted only by the boolean properties below.
		/// </summary>
		public int FileInfoFlags { get; set; }
		public int SQLFlags { get; set; }
		public int ISAMFlags { get; set; }
		public int DefFlags { get; set; }
        public int MaxFields { get; set; }
		public int MaxKeys { get; set; }
		public int MaxSegments { get; set; }
		public int MaxKeySegments { get; set; }
		public int MaxAlphaLen { get; set; }
		public int MaxKeyLen { get; set; }
		public int MaxRecordLen { get; set; }
		public int MaxFixedLen { get; set; }
		public int MaxCTLRecordLen { get; set; }
		public int MaxNestedTrans { get; set; }
		public int MaxBlobs { get; set; }
		public int MaxBlobSize { get; set; }
		public int MaxObjectNameLen { get; set; }
		public int UserFlags { get; set; }
		public int MaxConnections { get; set; }
		public int IsolationLevel { get; set; }
		public string LogName { get; set; }
		public char LogLevel { get; set; }
        
        public char DecimalSeparator { get; set; }
        public char Language { get; set; }
        public char DateMode { get; set; }
        public string OrderTbl { get; set; }
        /// <summary>
        /// Stays null until ConvertFromDllElement reads an item whose maxFields is above zero. From
        /// then on it holds one entry per value of the Storage enum, plus one.
        /// </summary>
        public FMStorage[] FMStorage { get; set; }

        /// <summary>
        /// Each test widens the int field to long before masking. All the enum values are positive,
        /// so the result matches a plain int test. Example: SQLFlags 0x0400 makes SqlNoRowId true.
        /// </summary>
        public bool SqlNoRowId                  { get { return (SQLFlags      & (long)SqlFlags.NoRowId)                 != 0; } }
        public bool IsamSupportAccessKey        { get { return (ISAMFlags     & (long)IsamFlags.SupportAccssKeyFlag)    != 0; } }

        /// <summary>
        /// Is the Definition is known
        /// </summary>
        public bool KnowsDefinition             { get { return (FileInfoFlags & (long)FMFlags.KnowsDef)                 != 0; } }

        /// <summary>
        /// Is the file of type SQL
        /// </summary>
        public bool IsSQLTable                  { get { return (ISAMFlags     & (long)IsamFlags.VarFlag)                == 0; } }

        /// <summary>
        /// Is the file of type ISAM
        /// </summary>
        public bool IsIsamTable                 { get { return (FileInfoFlags & (long)FMFlags.TypeIsam)                 != 0; } }

        /// <summary>
        /// Is supports Unicode
        /// </summary>
        public bool SupportsUnicode
        {
            // IsSQLTable reads ISAMFlags while IsIsamTable reads FileInfoFlags, so the two are not
            // forced to be opposites. This getter depends only on IsSQLTable.
            get
            {
                bool supportsUnicode = false;

                // The Unicode bit sits in a different field for each table kind. Example:
                // ISAMFlags 0x4000001 has VarFlag set, so IsSQLTable is false and the ISAM bit
                // 0x4000000 makes the result true. With ISAMFlags 0 the answer comes from SQLFlags
                // & 0x1000 instead.
                if(IsSQLTable)
                {
                    supportsUnicode = (SQLFlags & (long)SqlFlags.SupportUnicode) != 0;
                }
                else
                {
                    supportsUnicode = (ISAMFlags & (long)IsamFlags.SupportUnicode) != 0;
                }

                return supportsUnicode;
            }
        }

        /// <summary>
        /// Allow NULL supported
        /// </summary>
        public bool AllowNull                   { get { return (UserFlags     & (long)FMFlags.InfoAllowNullMask)        != 0; } }

        /// <summary>
        /// ISAM Null support
        /// </summary>
        public bool ISAMNullSupport             { get { return (ISAMFlags     & (long)IsamFlags.NullSupportFlag)        != 0; } }

        /// <summary>
        /// Is Flip Hebrew
        /// </summary>
        public bool IsFlipHebrew                { get { return (FileInfoFlags & (long)FMFlags.FlipHebrew)               != 0; } }

        /// <summary>
        /// ISAM Supports key field name (like access and others)
        /// </summary>
        public bool ISAMSupportKeyFieldNames    { get { return (ISAMFlags     & (long)IsamFlags.SupportKeyFldNames)     != 0; } }

        /// <summary>
        /// ISAM Primary is always unique
        /// </summary>
        public bool ISAMPrimaryIsModifUniQ      { get { return (ISAMFlags     & (long)IsamFlags.PrimaryIsModifUniQ)     != 0; } }

        /// <summary>
        /// ISAM support all in one alpha 
        /// </summary>
        public bool ISAMMultiSegOnlyStrFlag     { get { return (ISAMFlags     & (long)IsamFlags.MultiSegOnlyStrFlag)    != 0; } }

        /// <summary>
        /// Must be equal length for segments
        /// </summary>
        public bool FMSegFldLenMustEq			{ get { return (FileInfoFlags & (long)FMFlags.SegFldLenMustEq)			!= 0; } }

        /// <summary>
        /// Leaves every property at its default. Values arrive when ConvertFromDllElement is run on
        /// a native item.
        /// </summary>
        public FMInfo()
        {
        }

        /// <summary>
        /// Copies one native FM_STORAGE structure at ptrStorage into a managed value. The pointer
        /// passed by ref is read but not moved.
        /// </summary>
        private static StudioDllWrapper.FM_STORAGE GetCurrentParameter(ref IntPtr ptrStorage)
        {
            return (StudioDllWrapper.FM_STORAGE)Marshal.PtrToStructure(ptrStorage, typeof(StudioDllWrapper.FM_STORAGE));
        }

        /// <summary>
        /// Copies the native item into the properties, reading strings through
        /// MarshalObject.UnmarshalAndFreeAnsi. The Storage block is released with FreeCoTaskMem at
        /// the end even when it was not read, so dllElement.Storage must not be used after this
        /// call.
        /// </summary>
        protected override void ConvertFromDllElement(StudioDllWrapper.FM_ITEM dllElement)
        {
            Isn                     = dllElement.isn;
            UseCount                = dllElement.useCount;
            Init                    = dllElement.Init;
            Name                    = MarshalObject.UnmarshalAndFreeAnsi(dllElement.Name);
            Welcome                 = MarshalObject.UnmarshalAndFreeAnsi(dllElement.Welcome);
            FromVersion             = dllElement.fromVersion;
            ToVersion               = dllElement.toVersion;
            FileInfoFlags           = dllElement.fmFlags;
            SQLFlags                = dllElement.sqlFlags;
            ISAMFlags               = dllElement.isamFlags;
            DefFlags                = dllElement.defFlags;
            MaxFields               = dllElement.maxFields;
            MaxKeys                 = dllElement.maxKeys;
            MaxSegments             = dllElement.maxSegments;
            MaxKeySegments          = dllElement.maxKeySegments;
            MaxAlphaLen             = dllElement.maxAlphaLen;
            MaxKeyLen               = dllElement.maxKeyLen;
            MaxRecordLen            = dllElement.maxRecordLen;
            MaxFixedLen             = dllElement.maxFixedLen;
            MaxCTLRecordLen         = dllElement.maxCTLRecordLen;
            MaxNestedTrans          = dllElement.maxNestedTrans;
            MaxBlobs                = dllElement.maxBlobs;
            MaxBlobSize             = dllElement.maxBlobSize;
            MaxObjectNameLen        = dllElement.maxObjectNameLen;
            UserFlags               = dllElement.UserFlags;
            MaxConnections          = dllElement.MaxConnections;
            IsolationLevel          = dllElement.IsolationLevel;
            LogLevel                = dllElement.LogLevel;
            DecimalSeparator        = dllElement.DecimalSeparator;
            Language                = dllElement.Language;
            DateMode                = dllElement.DateMode;
            OrderTbl                = MarshalObject.UnmarshalAndFreeAnsi(dllElement.orderTbl);

            // With maxFields zero or below, Storage is not walked and FMStorage keeps its earlier
            // value, which is null on a fresh object.
            if (dllElement.maxFields > 0)
            {
                // The entry count is the number of values in the Storage enum plus one. For
                // example, an enum of 7 values gives 8 entries.
                var numOfParams = Enum.GetValues(typeof(com.torrimex.util.Storage)).Length + 1;
                FMStorage = new FMStorage[numOfParams];
                IntPtr pElem = dllElement.Storage;
                for (int i = 0; i < numOfParams; i++)
                {
                    // The Utils. qualifier is needed because inside this class the bare name
                    // FMStorage also refers to the array property.
                    FMStorage[i] = new Utils.FMStorage();
                    FMStorage[i].ConvertFromDllElement(ref pElem);
                    // The cursor moves one pointer width per entry: 8 bytes in a 64-bit process, 4
                    // in a 32-bit one. Storage is therefore walked as consecutive pointer-sized
                    // slots. pElem is passed by ref, so any change the callee makes to it carries
                    // into this step.
                    pElem += Marshal.SizeOf(typeof(IntPtr));
                }
            }
            Marshal.FreeCoTaskMem(dllElement.Storage);
        }

        /// <summary>
        /// Writes the fields back to the native item. The strings are CoTaskMem allocations owned by
        /// the holder of dllElement; the Storage block is not written back.
        /// </summary>
        protected override void ConvertToDllElement(StudioDllWrapper.FM_ITEM dllElement)
        {
            // Assignments mirror ConvertFromDllElement, so a round trip keeps every scalar and
            // flag. LogName and HeaderIsn are not copied in either direction.
            dllElement.isn              = Isn;
            dllElement.useCount         = UseCount;
            dllElement.Init             = Init;
            // Each string is written as a fresh ANSI CoTaskMem copy. A null property gives a zero
            // pointer.
            dllElement.Name             = Marshal.StringToCoTaskMemAnsi(Name);
            dllElement.Welcome          = Marshal.StringToCoTaskMemAnsi(Welcome);
            dllElement.fromVersion      = FromVersion;
            dllElement.toVersion        = ToVersion;
            dllElement.fmFlags          = FileInfoFlags;
            dllElement.sqlFlags         = SQLFlags;
            dllElement.isamFlags        = ISAMFlags;
            dllElement.defFlags         = DefFlags;
            dllElement.maxFields        = MaxFields;
            dllElement.maxKeys          = MaxKeys;
            dllElement.maxSegments      = MaxSegments;
            dllElement.maxKeySegments   = MaxKeySegments;
            dllElement.maxAlphaLen      = MaxAlphaLen;
            dllElement.maxKeyLen        = MaxKeyLen;
            dllElement.maxRecordLen     = MaxRecordLen;
            dllElement.maxFixedLen      = MaxFixedLen;
            dllElement.maxCTLRecordLen  = MaxCTLRecordLen;
            dllElement.maxNestedTrans   = MaxNestedTrans;
            dllElement.maxBlobs         = MaxBlobs;
            dllElement.maxBlobSize      = MaxBlobSize;
            dllElement.maxObjectNameLen = MaxObjectNameLen;
            dllElement.UserFlags        = UserFlags;
            dllElement.MaxConnections   = MaxConnections;
            dllElement.IsolationLevel   = IsolationLevel;
            dllElement.LogLevel         = LogLevel;
            dllElement.DecimalSeparator = DecimalSeparator;
            dllElement.Language         = Language;
            dllElement.DateMode         = DateMode;
            dllElement.orderTbl         = Marshal.StringToCoTaskMemAnsi(OrderTbl);
        }
	}
}
