/*
 * Holds the task-level settings of one Task and converts them to and from a native
 * StudioDllWrapper.TSKR_ITEM record. The constructor creates the expression references.
 * ConvertFromDllElement then loads a native record into them and into the other members, building
 * the TrueFalseExpression objects, two MgVar references and a main-file key reference, and it
 * registers a property-selector expression with the base for most of them. ConvertToDllElement
 * copies the same values back into a record. Setter-backed properties store a new value only when
 * it differs, and most of them first report it through PropertyChangeDelegate against
 * Task.TaskHeader. ConvertToDllElement needs ConvertFromDllElement to have run first, because
 * objects it dereferences are created there.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Windows;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program
{
    /// <summary>
    /// Overrides the base's conversion pair for StudioDllWrapper.TSKR_ITEM. Many settings are
    /// public fields that also have a getter-only property, so code can reach the same object
    /// either way. Writing such a field directly skips the change reporting that the setter-backed
    /// properties do.
    /// </summary>
    public class TaskR : TaskDataElementBase<StudioDllWrapper.TSKR_ITEM>
    {
        /// <summary>
        /// Enum-valued settings like this one are kept as char codes in the native record.
        /// ConvertToDllElement casts them to char, and ConvertFromDllElement casts the code back,
        /// so the numeric value round-trips unchanged.
        /// </summary>
        private TabbingCycleType tabbingCycle;
        public InitialMode mode;
        /// <summary>
        /// Created in the constructor by task.CreateExpressionReference and never replaced by this
        /// class. Loading only overwrites its ReferencedElementKey, so anything holding this object
        /// keeps seeing the current reference.
        /// </summary>
        public DataElementReference initialModeExp;
        /// <summary>
        /// Like most TrueFalseExpression fields here, this one is assigned only in
        /// ConvertFromDllElement. It stays null on a freshly constructed instance until a native
        /// record has been loaded.
        /// </summary>
        public TrueFalseExpression endTaskCond;
        public EndMode evaluateCondition;
        public DataElementReference returnValue;
        public TrueFalseExpression selectionTable;
        public TrueFalseExpression recordOnCycle;
        public TrueFalseExpression forceRecordSuffix;
        public TrueFalseExpression forceRecordDelete;
        public TrueFalseExpression refreshTaskWindow;
        /// <summary>
        /// Plain bool copied directly to and from the native AllowEmptyDataview member.
        /// </summary>
        private bool allowEmptyDataview;
        public DataElementReference locate;
        public Order locateOrder;
        public DataElementReference range;
        public Order rangeOrder;
        public DataElementReference position;
        public PositionUsage positionUsage;
        public DataElementReference sqlRange;
        public string dbSqlRange;
        public string sqlStatementOutput;
        public string sqlStatement;
        public TrueFalseExpression confirmUpdate;
        public TrueFalseExpression confirmCancel;
        public TrueFalseExpression allowEvents;
        public TrueFalseExpression openTaskWindow;
        public TrueFalseExpression closeTaskWindow;
        public DataElementReference mainDisplay;
        private TransBegin transBegin;
        private TransMode transMode;
        /// <summary>
        /// Private, and given a value only inside ConvertFromDllElement. Both this field and
        /// headerVar below are therefore null until a record has been loaded, yet
        /// ConvertToDllElement dereferences both.
        /// </summary>
        private MgVar transGroup_var;
        private CacheStrategy cacheStrategy;
        private LockingStrategy lockStrategy;
        private ErrStrategy errStrategy;
        public TrueFalseExpression allowChangingOptions;
        public TrueFalseExpression allowModifyMode;
        public TrueFalseExpression allowCreateMode;
        public TrueFalseExpression allowDeleteMode;
        public TrueFalseExpression allowQueryMode;
        public TrueFalseExpression allowLocateInQuery;
        public TrueFalseExpression allowLocate;
        public TrueFalseExpression allowRange;
        public TrueFalseExpression allowIndex;
        public TrueFalseExpression allowSort;
        public TrueFalseExpression allowPrintData;
        private MgVar headerVar;
        public TrueFalseExpression keepCreatedContext;
        public DataElementReference chunkSize;
        private string iconFileName;
        private bool rcMdiCloseTask;
        public DataElementReference recordEventInterval;
        public DataElementReference dataviewResultSetLimit;
        /// <summary>
        /// Kept as a long, although it is loaded from the native form_lines member and written back
        /// through an (int) cast.
        /// </summary>
        private long recordPerPage;
        public TrueFalseExpression preloadView;
        public TrueFalseExpression indexOptimization;
        /// <summary>
        /// These three ints are copied straight from and to the native record. After loading they
        /// change only through their setters, which report each change.
        /// </summary>
        private int isnArgument;
        private int isnCustomProperties;
        private int isnCustomValidators;
        /// <summary>
        /// A System.Windows.Rect holding the task box as doubles. It is filled from the native
        /// box's x, y, dx and dy, and truncated back to ints on save.
        /// </summary>
        private Rect box;

        /// <summary>
        /// Creates the DataElementReference objects up front, because ConvertFromDllElement writes
        /// into their ReferencedElementKey instead of replacing them. The TrueFalseExpression
        /// members, the MgVar members and MainDbKey are left unset here.
        /// </summary>
        public TaskR(Task task)
            : base(task)
        {
            returnValue = task.CreateExpressionReference();
            // Each reference is followed by a property-selector expression passed to
            // RegisterValueSetterCallback. The selector casts its argument to TaskR and returns
            // the matching property.
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).ReturnValue));
            initialModeExp = task.CreateExpressionReference();
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).InitialModeExp));
            mainDisplay = task.CreateExpressionReference();
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).MainDisplay));
            locate = task.CreateExpressionReference();
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).Locate));
            range = task.CreateExpressionReference();
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).Range));
            position = task.CreateExpressionReference();
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).Position));
            sqlRange = task.CreateExpressionReference();
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).SQLRange));
            chunkSize = task.CreateExpressionReference();
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).ChunkSize));

            recordEventInterval = task.CreateExpressionReference();
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).RecordEventInterval));
            dataviewResultSetLimit = task.CreateExpressionReference();
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).DataviewResultSetLimit));
            // Key_Exp is created the same way, but no setter callback is registered for it here,
            // unlike the references above.
            Key_Exp = task.CreateExpressionReference();
        }

        #region Properties

        /// <summary>TabbingCycle: UI field name: Window tabbing cycle.
        /// </summary>
        public TabbingCycleType TabbingCycle
        {
            get { return tabbingCycle; }
            set
            {
                // This setter pattern repeats throughout. An unchanged value returns with no side
                // effects. A new value is first passed to PropertyChangeDelegate together with
                // Task.TaskHeader and a property name, and only then stored, so while the delegate
                // runs the field still holds the old value.
                if (tabbingCycle != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "TabbingCycle", value);
                    tabbingCycle = value;
                }
            }
        }

        public InitialMode Mode
        {
            get { return mode; }
            set
            {
                if (mode != value)
                {
                    // The change is reported under the name "InitialMode" rather than the
                    // property's own name, Mode.
                    PropertyChangeDelegate(Task.TaskHeader, "InitialMode", value);
                    mode = value;
                }
            }
        }

        [PropertyUsedInHashCode]
        public DataElementReference InitialModeExp
        {
            // Getter only: the reference object itself stays fixed, and its target is changed by
            // setting ReferencedElementKey on the returned object.
            get { return initialModeExp; }
        }

        [PropertyUsedInHashCode]
        public TrueFalseExpression EndTaskCond
        {
            get { return endTaskCond; }
        }

        public EndMode EvaluateCondition
        {
            get { return evaluateCondition; }
            set
            {
                if (evaluateCondition != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "EvaluateCondition", value);
                    evaluateCondition = value;
                }
            }
        }

        [PropertyUsedInHashCode]
        public DataElementReference ReturnValue
        {
            get { return returnValue; }
        }

        [PropertyUsedInHashCode]
        public TrueFalseExpression SelectionTable
        {
            get { return selectionTable; }
        }

        public TrueFalseExpression RecordOnCycle
        {
            get { return recordOnCycle; }
        }

        public TrueFalseExpression ForceRecordSuffix
        {
            get { return forceRecordSuffix; }
        }

        public TrueFalseExpression ForceRecordDelete
        {
            get { return forceRecordDelete; }
        }

        public TrueFalseExpression RefreshTaskWindow
        {
            get { return refreshTaskWindow; }
        }

        public bool AllowEmptyDataview
        {
            get { return allowEmptyDataview; }
            set
            {
                // Same compare-report-store order as the other setters. Loading writes
                // allowEmptyDataview directly, so a loaded value is not reported.
                if (allowEmptyDataview != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "AllowEmptyDataview", value);
                    allowEmptyDataview = value;
                }
            }
        }

        public string Sorting { get; set; }

        [PropertyUsedInHashCode]
        public DataElementReference Locate
        {
            get { return locate; }
        }

        public Order LocateOrder
        {
            get { return locateOrder; }
            set
            {
                if (locateOrder != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "LocateOrder", value);
                    locateOrder = value;
                }
            }
        }

        [PropertyUsedInHashCode]
        public DataElementReference Range
        {
            get { return range; }
        }

        public Order RangeOrder
        {
            get { return rangeOrder; }
            set
            {
                if (rangeOrder != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "RangeOrder", value);
                    rangeOrder = value;
                }
            }
        }

        [PropertyUsedInHashCode]
        public DataElementReference Position
        {
            get { return position; }
        }

        public PositionUsage PositionUsage
        {
            get { return positionUsage; }
            set
            {
                if (positionUsage != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "PositionUsage", value);
                    positionUsage = value;
                }
            }
        }

        [PropertyUsedInHashCode]
        public DataElementReference SQLRange
        {
            get { return sqlRange; }
        }

        public string DbSqlRange
        {
            get { return dbSqlRange; }
            set
            {
                // String != compares by value, so assigning an equal string does nothing. Null and
                // "" count as different, so switching between them is reported and stored.
                if (dbSqlRange != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "DbSqlRange", value);
                    dbSqlRange = value;
                }
            }
        }

        public string SqlStatementOutput
        {
            get { return sqlStatementOutput; }
            set
            {
                if (sqlStatementOutput != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "SqlStatementOutput", value);
                    sqlStatementOutput = value;
                }
            }
        }

        public string SqlStatement
        {
            get { return sqlStatement; }
            set
            {
                // Unlike the neighbouring string properties, this setter stores a changed value
                // without calling PropertyChangeDelegate.
                if (sqlStatement != value)
                {
                    sqlStatement = value;
                }
            }
        }

        public TrueFalseExpression ConfirmUpdate
        {
            get { return confirmUpdate; }
        }

        public TrueFalseExpression ConfirmCancel
        {
            get { return confirmCancel; }
        }

        public TrueFalseExpression AllowEvents
        {
            get { return allowEvents; }
            set
            {
                // The static Object.Equals returns true when both values are null and otherwise
                // uses the current value's Equals. A changed value is stored without calling
                // PropertyChangeDelegate.
                if (!Object.Equals(allowEvents, value))
                {
                    allowEvents = value;
                }
            }
        }


        [PropertyUsedInHashCode]
        public TrueFalseExpression OpenTaskWindow
        {
            get { return openTaskWindow; }
        }

        [PropertyUsedInHashCode]
        public TrueFalseExpression CloseTaskWindow
        {
            get { return closeTaskWindow; }
        }

        [PropertyUsedInHashCode]
        public DataElementReference MainDisplay
        {
            get { return mainDisplay; }
        }

        public TransBegin TransBegin
        {
            get { return transBegin; }
            set
            {
                if (transBegin != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "TransBegin", value);
                    transBegin = value;
                }
            }
        }

        public TransMode TransMode
        {
            get { return transMode; }
            set
            {
                if (transMode != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "TransMode", value);
                    transMode = value;
                }
            }
        }

        public MgVar TransGroup_var
        {
            // Read-only. The MgVar is created in ConvertFromDllElement, filled there, and written
            // into the native record in place by ConvertToDllElement.
            get { return transGroup_var; }
        }

        public CacheStrategy CacheStrategy
        {
            get { return cacheStrategy; }
            set
            {
                if (cacheStrategy != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "CacheStrategy", value);
                    cacheStrategy = value;
                }
            }
        }

        public LockingStrategy LockStrategy
        {
            get { return lockStrategy; }
            set
            {
                // Same compare-report-store order. Loading assigns lockStrategy directly from the
                // native char code, so no report is made during a load.
                if (lockStrategy != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "LockStrategy", value);
                    lockStrategy = value;
                }
            }
        }

        public ErrStrategy ErrStrategy
        {
            get { return errStrategy; }
            set
            {
                if (errStrategy != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "ErrStrategy", value);
                    errStrategy = value;
                }
            }
        }

        [PropertyUsedInHashCode]
        public TrueFalseExpression AllowChangingOptions { get { return allowChangingOptions; } }

        [PropertyUsedInHashCode]
        public TrueFalseExpression AllowModifyMode { get { return allowModifyMode; } }

        [PropertyUsedInHashCode]
        public TrueFalseExpression AllowCreateMode { get { return allowCreateMode; } }

        [PropertyUsedInHashCode]
        public TrueFalseExpression AllowDeleteMode { get { return allowDeleteMode; } }

        [PropertyUsedInHashCode]
        public TrueFalseExpression AllowQueryMode { get { return allowQueryMode; } }

        [PropertyUsedInHashCode]
        public TrueFalseExpression AllowLocateInQuery { get { return allowLocateInQuery; } }

        [PropertyUsedInHashCode]
        public TrueFalseExpression AllowLocate { get { return allowLocate; } }

        [PropertyUsedInHashCode]
        public TrueFalseExpression AllowRange { get { return allowRange; } }

        [PropertyUsedInHashCode]
        public TrueFalseExpression AllowIndex { get { return allowIndex; } }

        [PropertyUsedInHashCode]
        public TrueFalseExpression AllowSort { get { return allowSort; } }

        [PropertyUsedInHashCode]
        public TrueFalseExpression AllowPrintData
        {
            get { return allowPrintData; }
        }

        public MgVar HeaderVar
        {
            // Null until ConvertFromDllElement creates it from Task. Callers reading it before the
            // first load get null.
            get { return headerVar; }
        }

        [PropertyUsedInHashCode]
        public TrueFalseExpression KeepCreatedContext
        {
            get { return keepCreatedContext; }
        }

        [PropertyUsedInHashCode]
        public DataElementReference ChunkSize
        {
            get { return chunkSize; }
        }

        public string ExitUrl { get; set; }

        public string IconFileName
        {
            get { return iconFileName; }
            set
            {
                if (iconFileName != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "IconFileName", value);
                    iconFileName = value;
                }
            }
        }

        public bool RcMdiCloseTask
        {
            get { return rcMdiCloseTask; }
            set
            {
                if (rcMdiCloseTask != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "RcMdiCloseTask", value);
                    rcMdiCloseTask = value;
                }
            }
        }

        public bool IsEmptyTask { get; set; }

        [PropertyUsedInHashCode]
        public DataElementReference RecordEventInterval
        {
            get { return recordEventInterval; }
        }

        /// <summary>DataviewResultSetLimit</summary>
        /// <remarks>A dataview tag that limits the recordset size of the dataview</remarks>
        [PropertyUsedInHashCode]
        public DataElementReference DataviewResultSetLimit
        {
            get { return dataviewResultSetLimit; }
        }

        [PropertyUsedInHashCode]
        public long RecordPerPage
        {
            get { return recordPerPage; }
            // Accepts any long, but ConvertToDllElement narrows it with an (int) cast. In the
            // default unchecked context, 3,000,000,000 is written as -1,294,967,296.
            set
            {
                if (recordPerPage != value)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "RecordPerPage", value);
                    recordPerPage = value;
                }
            }
        }

        /// <summary>
        /// Dataview preload field
        /// </summary>
        /// <remarks>Preload attribute on the dataview level</remarks>
        [PropertyUsedInHashCode]
        public TrueFalseExpression PreloadView
        {
            get { return preloadView; }
        }

        [PropertyUsedInHashCode]
        public TrueFalseExpression IndexOptimization
        {
            get { return indexOptimization; }
        }

        [PropertyUsedInHashCode]
        public int IsnArgument
        {
            get { return isnArgument; }
            set
            {
                // Same compare-report-store order as the enum setters, applied to an int value.
                if (value != isnArgument)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "IsnArgument", value);
                    isnArgument = value;
                }
            }
        }

        [PropertyUsedInHashCode]
        public int IsnCustomProperties
        {
            get { return isnCustomProperties; }
            set
            {
                if (value != isnCustomProperties)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "IsnCustomProperties", value);
                    isnCustomProperties = value;
                }
            }
        }

        [PropertyUsedInHashCode]
        public int IsnCustomValidators
        {
            get { return isnCustomValidators; }
            set
            {
                if (value != isnCustomValidators)
                {
                    PropertyChangeDelegate(Task.TaskHeader, "IsnCustomValidators", value);
                    isnCustomValidators = value;
                }
            }
        }

        /// <summary>
        /// Flipfld_ynexp and the auto-properties below have no change check and no
        /// PropertyChangeDelegate call. Assigning them never reports anything.
        /// </summary>
        public TrueFalseExpression Flipfld_ynexp { get; set; }

        public int AttachedPopupMenu { get; set; }

        public int Subs { get; set; }

        /// <summary>
        /// These counters are copied verbatim from the native record on load and back into it on
        /// save, with no conversion.
        /// </summary>
        public int Expressions { get; set; }

        public int Dtexts { get; set; }

        public int Texts { get; set; }

        public int Rsevnts { get; set; }

        public int Buffer_Exp { get; set; }

        public int Date { get; set; }

        public int Time { get; set; }

        /// <summary>
        /// Key_Mode, Box_Dir, Exestate and Unique_Tsk_Sort are enums carried as char codes in the
        /// native record, cast in each direction like the other enum settings.
        /// </summary>
        public KeyMode Key_Mode { get; set; }

        public BoxDir Box_Dir { get; set; }

        public int Op_Level { get; set; }

        public ExeState Exestate { get; set; }

        public UniqueTskSort Unique_Tsk_Sort { get; set; }

        public int TskSavep { get; set; }

        public int RecSavep { get; set; }

        public int Ctl_Fld_Size { get; set; }

        public int Fld_Rng_Num { get; set; }

        public int Cmp_List_Size { get; set; }

        public int LocRngCmtOfs { get; set; }

        public int LocRngCmtLen { get; set; }

        public int VarRangeCount { get; set; }

        public TrueFalseExpression File_ynexp { get; set; }

        /// <summary>
        /// Assigned in ConvertFromDllElement as a key reference whose parent is the main file.
        /// ConvertToDllElement reads only its Isn.
        /// </summary>
        public ComponentElementReference MainDbKey;

        public DataElementReference Key_Exp;

        /// <summary>
        /// Constructed once here and filled in place by ConvertFromDllElement. On save, its
        /// ReferencedElementKey supplies the native MainDb, which is also the only file information
        /// written for the key.
        /// </summary>
        public ComponentElementReference MainDb = new ComponentElementReference(MagicObjects.File);

        public int Size { get; set; }

        public string MainDbAltName { get; set; }

        public TrueFalseExpression Fground_ynexp { get; set; }

        #endregion

        /// <summary>
        /// Loads the task settings from the native record. Most members are written through their
        /// backing fields, which skips PropertyChangeDelegate. LocateOrder, RangeOrder,
        /// PositionUsage, RcMdiCloseTask and RecordPerPage go through their setters instead, so
        /// each is reported when the loaded value differs from the current one. A single
        /// OnPropertyChanged call at the end signals that the load is complete.
        /// </summary>
        protected override void ConvertFromDllElement(StudioDllWrapper.TSKR_ITEM dllElement)
        {
            // The expression references keep the objects created in the constructor; only the key
            // they point at is replaced.
            locate.ReferencedElementKey = dllElement.locate_exp;
            // Going through the setter reports the value when it differs from the current one. On
            // a first load, that happens whenever the native code is not the enum's default value
            // of 0.
            LocateOrder = (Order)dllElement.locate_dir;
            range.ReferencedElementKey = dllElement.range_exp;
            RangeOrder = (Order)dllElement.range_dir;
            position.ReferencedElementKey = dllElement.PositionExp;
            PositionUsage = (PositionUsage)dllElement.PositionUsage;
            sqlRange.ReferencedElementKey = dllElement.SQLRange_exp;
            // The three SQL strings are read with MarshalObject.UnmarshalAndFreeUnicode, matching
            // the StringToCoTaskMemUni calls in ConvertToDllElement. iconFileName below uses the
            // Ansi pair instead, so each string's encoding has to match in both directions.
            dbSqlRange = MarshalObject.UnmarshalAndFreeUnicode(dllElement.DbSqlRange);
            sqlStatementOutput = MarshalObject.UnmarshalAndFreeUnicode(dllElement.SqlStatementOutput);
            sqlStatement = MarshalObject.UnmarshalAndFreeUnicode(dllElement.SqlStatement);
            // Each TrueFalseExpression is rebuilt from its native member in the context of Task
            // and replaces the previous object. Its property selector is then registered with the
            // base, so every load calls RegisterValueSetterCallback again for these selectors.
            allowChangingOptions = TrueFalseExpression.ConvertFromDllElement(dllElement.option_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).AllowChangingOptions));
            allowModifyMode = TrueFalseExpression.ConvertFromDllElement(dllElement.modify_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).AllowModifyMode));
            allowCreateMode = TrueFalseExpression.ConvertFromDllElement(dllElement.create_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).AllowCreateMode));
            allowDeleteMode = TrueFalseExpression.ConvertFromDllElement(dllElement.delete_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).AllowDeleteMode));
            allowQueryMode = TrueFalseExpression.ConvertFromDllElement(dllElement.query_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).AllowQueryMode));
            allowLocateInQuery = TrueFalseExpression.ConvertFromDllElement(dllElement.qry_locate_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).AllowLocateInQuery));
            allowLocate = TrueFalseExpression.ConvertFromDllElement(dllElement.locate_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).AllowLocate));
            allowRange = TrueFalseExpression.ConvertFromDllElement(dllElement.range_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).AllowRange));
            allowIndex = TrueFalseExpression.ConvertFromDllElement(dllElement.key_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).AllowIndex));
            allowSort = TrueFalseExpression.ConvertFromDllElement(dllElement.sort_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).AllowSort));
            allowPrintData = TrueFalseExpression.ConvertFromDllElement(dllElement.report_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).AllowPrintData));
            // mode, evaluateCondition and tabbingCycle are cast from their native codes straight
            // into the fields, so none of these is reported during the load.
            mode = (InitialMode)dllElement.mode;
            initialModeExp.ReferencedElementKey = dllElement.mode_exp;
            endTaskCond = TrueFalseExpression.ConvertFromDllElement(dllElement.end_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).EndTaskCond));
            evaluateCondition = (EndMode)dllElement.end_mode;
            returnValue.ReferencedElementKey = dllElement.retval_exp;
            tabbingCycle = (TabbingCycleType)dllElement.tabbingCycle;
            selectionTable = TrueFalseExpression.ConvertFromDllElement(dllElement.select_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).SelectionTable));
            recordOnCycle = TrueFalseExpression.ConvertFromDllElement(dllElement.cycle_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).RecordOnCycle));
            forceRecordSuffix = TrueFalseExpression.ConvertFromDllElement(dllElement.suffix_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).ForceRecordSuffix));
            forceRecordDelete = TrueFalseExpression.ConvertFromDllElement(dllElement.del_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).ForceRecordDelete));
            refreshTaskWindow = TrueFalseExpression.ConvertFromDllElement(dllElement.repaint_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).RefreshTaskWindow));
            allowEmptyDataview = dllElement.AllowEmptyDataview;
            confirmUpdate = TrueFalseExpression.ConvertFromDllElement(dllElement.confirm_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).ConfirmUpdate));
            confirmCancel = TrueFalseExpression.ConvertFromDllElement(dllElement.cancel_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).ConfirmCancel));
            // Assigned through the setter, which compares with Object.Equals and does not call
            // PropertyChangeDelegate.
            AllowEvents = TrueFalseExpression.ConvertFromDllElement(dllElement.abort_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).AllowEvents));
            openTaskWindow = TrueFalseExpression.ConvertFromDllElement(dllElement.wopen_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).OpenTaskWindow));
            closeTaskWindow = TrueFalseExpression.ConvertFromDllElement(dllElement.wclose_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).CloseTaskWindow));
            mainDisplay.ReferencedElementKey = dllElement.main_dsp_exp;
            cacheStrategy = (CacheStrategy)dllElement.cache_strategy;
            lockStrategy = (LockingStrategy)dllElement.lock_strategy;
            errStrategy = (ErrStrategy)dllElement.err_strategy;
            transBegin = (TransBegin)dllElement.TransBegin;
            // A fresh MgVar is created from Task on each load and then filled from the native
            // variable. This is the only place transGroup_var gets a value; headerVar below is
            // handled the same way.
            transGroup_var = Task.CreateVariableReference();
            transGroup_var.ConvertFromDllElement(dllElement.TransGroup_var);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).TransGroup_var));
            transMode = (TransMode)dllElement.TransMode;
            headerVar = Task.CreateVariableReference();
            headerVar.ConvertFromDllElement(dllElement.header_var);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).HeaderVar));
            keepCreatedContext = TrueFalseExpression.ConvertFromDllElement(dllElement.KeepNewContext_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).KeepCreatedContext));
            chunkSize.ReferencedElementKey = dllElement.chunk_size;
            // The Ansi counterpart of the Unicode reads above, paired with StringToCoTaskMemAnsi
            // on save.
            iconFileName = MarshalObject.UnmarshalAndFreeAnsi(dllElement.iconFileName);
            RcMdiCloseTask = dllElement.RcMdiCloseTask;
            IsEmptyTask = dllElement.IsEmptyTask;
            recordEventInterval.ReferencedElementKey = dllElement.rec_event_interval;
            dataviewResultSetLimit.ReferencedElementKey = dllElement.dataview_result_set_limit;
            // form_lines widens to long without loss. The reverse cast on save can drop the high
            // bits.
            RecordPerPage = dllElement.form_lines;
            preloadView = TrueFalseExpression.ConvertFromDllElement(dllElement.PreloadView, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).PreloadView));
            indexOptimization = TrueFalseExpression.ConvertFromDllElement(dllElement.key_opt_ynexp, Task);
            RegisterValueSetterCallback((Expression<Func<object, object>>)(obj => ((TaskR)obj).IndexOptimization));
            Size = dllElement.Size;
            // MainDb is filled in place. The same native MainDb value is used again for the key's
            // parent just below.
            MainDb.ConvertFromDllElement(dllElement.MainDb);
            MainDbAltName = dllElement.MainDbAltName;
            // The key reference is rebuilt on each load. Its parent is a new file ComplexIsn
            // filled from the same native MainDb as MainDb above, and its Isn comes from the
            // native key member, so it pairs the main file with that key value.
            MainDbKey = new ComponentElementReference(MagicObjects.Key);
            MainDbKey.ReferencedElementKey.Parent = new ComplexIsn(MagicObjects.File);
            MainDbKey.ReferencedElementKey.Parent.ConvertFromDllElement(dllElement.MainDb);
            MainDbKey.ReferencedElementKey.Isn = dllElement.key;
            Key_Exp.ReferencedElementKey = dllElement.key_exp;
            // These three expressions are rebuilt like the others, but no property selector is
            // registered for them.
            File_ynexp = TrueFalseExpression.ConvertFromDllElement(dllElement.file_ynexp, Task);
            Fground_ynexp = TrueFalseExpression.ConvertFromDllElement(dllElement.fground_ynexp, Task);
            Flipfld_ynexp = TrueFalseExpression.ConvertFromDllElement(dllElement.flipfld_ynexp, Task);
            AttachedPopupMenu = dllElement.AttachedPopupMenu;
            // The ints widen to doubles exactly. A negative dx or dy makes Rect's Width or Height
            // setter throw ArgumentException during the load.
            box.X = dllElement.box.x;
            box.Y = dllElement.box.y;
            box.Width = dllElement.box.dx;
            box.Height = dllElement.box.dy;
            // Copied without conversion. ConvertToDllElement writes the same members back
            // verbatim.
            Expressions = dllElement.expressions;
            Dtexts = dllElement.dtexts;
            Texts = dllElement.texts;
            Rsevnts = dllElement.rsevnts;
            Buffer_Exp = dllElement.buffer_exp;
            isnArgument = dllElement.isnArgument;
            isnCustomProperties = dllElement.isnCustomProperties;
            isnCustomValidators = dllElement.isnCustomValidators;
            Date = dllElement.date;
            Time = dllElement.time;
            Key_Mode = (KeyMode)dllElement.key_mode;
            Box_Dir = (BoxDir)dllElement.box_dir;
            Op_Level = dllElement.op_level;
            Exestate = (ExeState)dllElement.exestate;
            Unique_Tsk_Sort = (UniqueTskSort)dllElement.unique_tsk_sort;
            TskSavep = dllElement.TskSavep;
            RecSavep = dllElement.RecSavep;
            Ctl_Fld_Size = dllElement.ctl_fld_size;
            Fld_Rng_Num = dllElement.fld_rng_num;
            Cmp_List_Size = dllElement.cmp_list_size;
            LocRngCmtOfs = dllElement.LocRngCmtOfs;
            LocRngCmtLen = dllElement.LocRngCmtLen;
            VarRangeCount = dllElement.VarRangeCount;
            // One notification covers the whole load; the name passed is not a property of this
            // class.
            OnPropertyChanged("TaskRClassWasChanged");
        }

        /// <summary>
        /// Copies the settings back into the native record, largely mirroring
        /// ConvertFromDllElement. It dereferences TransGroup_var, HeaderVar, MainDbKey and each
        /// DataElementReference, so ConvertFromDllElement must have run first on this instance.
        /// </summary>
        protected override void ConvertToDllElement(StudioDllWrapper.TSKR_ITEM dllElement)
        {
            dllElement.locate_exp = Locate.ReferencedElementKey;
            // Casting an enum to char keeps its numeric value. A member whose value is 65 is
            // written as 'A' and read back as 65 by the (Order) cast on load.
            dllElement.locate_dir = (char)LocateOrder;
            dllElement.range_exp = Range.ReferencedElementKey;
            dllElement.range_dir = (char)RangeOrder;
            dllElement.PositionExp = Position.ReferencedElementKey;
            dllElement.PositionUsage = (char)PositionUsage;
            dllElement.SQLRange_exp = SQLRange.ReferencedElementKey;
            // Each Marshal.StringToCoTaskMemUni call allocates a new COM task-memory block holding
            // a copy of the string, and this method does not free it. A null string yields
            // IntPtr.Zero.
            dllElement.DbSqlRange = Marshal.StringToCoTaskMemUni(DbSqlRange);
            dllElement.SqlStatementOutput = Marshal.StringToCoTaskMemUni(SqlStatementOutput);
            dllElement.SqlStatement = Marshal.StringToCoTaskMemUni(SqlStatement);
            // Every _ynexp member read on load is written here, though in a different order. Each
            // goes through TrueFalseExpression.ConvertToDllElement.
            dllElement.option_ynexp = TrueFalseExpression.ConvertToDllElement(AllowChangingOptions);
            dllElement.modify_ynexp = TrueFalseExpression.ConvertToDllElement(AllowModifyMode);
            dllElement.create_ynexp = TrueFalseExpression.ConvertToDllElement(AllowCreateMode);
            dllElement.delete_ynexp = TrueFalseExpression.ConvertToDllElement(AllowDeleteMode);
            dllElement.query_ynexp = TrueFalseExpression.ConvertToDllElement(AllowQueryMode);
            dllElement.qry_locate_ynexp = TrueFalseExpression.ConvertToDllElement(AllowLocateInQuery);
            dllElement.locate_ynexp = TrueFalseExpression.ConvertToDllElement(AllowLocate);
            dllElement.range_ynexp = TrueFalseExpression.ConvertToDllElement(AllowRange);
            dllElement.key_ynexp = TrueFalseExpression.ConvertToDllElement(AllowIndex);
            dllElement.sort_ynexp = TrueFalseExpression.ConvertToDllElement(AllowSort);
            dllElement.report_ynexp = TrueFalseExpression.ConvertToDllElement(AllowPrintData);
            dllElement.wopen_ynexp = TrueFalseExpression.ConvertToDllElement(OpenTaskWindow);
            dllElement.wclose_ynexp = TrueFalseExpression.ConvertToDllElement(CloseTaskWindow);

            dllElement.main_dsp_exp = MainDisplay.ReferencedElementKey;
            dllElement.cycle_ynexp = TrueFalseExpression.ConvertToDllElement(RecordOnCycle);
            dllElement.select_ynexp = TrueFalseExpression.ConvertToDllElement(SelectionTable);
            dllElement.suffix_ynexp = TrueFalseExpression.ConvertToDllElement(ForceRecordSuffix);
            dllElement.confirm_ynexp = TrueFalseExpression.ConvertToDllElement(ConfirmUpdate);
            dllElement.cancel_ynexp = TrueFalseExpression.ConvertToDllElement(ConfirmCancel);
            dllElement.repaint_ynexp = TrueFalseExpression.ConvertToDllElement(RefreshTaskWindow);
            dllElement.flipfld_ynexp = TrueFalseExpression.ConvertToDllElement(Flipfld_ynexp);
            dllElement.abort_ynexp = TrueFalseExpression.ConvertToDllElement(AllowEvents);
            dllElement.AllowEmptyDataview = AllowEmptyDataview;
            dllElement.end_mode = (char)EvaluateCondition;
            dllElement.TransBegin = (char)TransBegin;

            dllElement.TransMode = (char)TransMode;
            // The MgVar writes into the native member by ref, so the record's own field is
            // updated.
            TransGroup_var.ConvertToDllElement(ref dllElement.TransGroup_var);

            dllElement.err_strategy = (char)ErrStrategy;
            dllElement.cache_strategy = (char)CacheStrategy;
            dllElement.lock_strategy = (char)LockStrategy;

            // The same by-ref write for the header variable. HeaderVar is null until
            // ConvertFromDllElement has run.
            HeaderVar.ConvertToDllElement(ref dllElement.header_var);
            dllElement.KeepNewContext_ynexp = TrueFalseExpression.ConvertToDllElement(KeepCreatedContext);
            dllElement.chunk_size = ChunkSize.ReferencedElementKey;
            // An Ansi allocation, matching the Ansi read of iconFileName on load.
            dllElement.iconFileName = Marshal.StringToCoTaskMemAnsi(IconFileName);

            dllElement.RcMdiCloseTask = RcMdiCloseTask;

            dllElement.rec_event_interval = RecordEventInterval.ReferencedElementKey;
            dllElement.dataview_result_set_limit = DataviewResultSetLimit.ReferencedElementKey;
            // A narrowing cast: values outside the int range wrap in the default unchecked
            // context, as in the RecordPerPage example.
            dllElement.form_lines = (int)RecordPerPage;
            dllElement.PreloadView = TrueFalseExpression.ConvertToDllElement(PreloadView);
            dllElement.key_opt_ynexp = TrueFalseExpression.ConvertToDllElement(IndexOptimization);
            dllElement.Size = Size;
            // MainDb writes the native MainDb by ref. MainDbKey's parent is not written, so on
            // save the key's file comes from MainDb alone.
            MainDb.ReferencedElementKey.ConvertToDllElement(ref dllElement.MainDb);
            dllElement.MainDbAltName = MainDbAltName;
            // Only the key's Isn is saved. MainDbKey is null before the first load, so this line
            // needs a prior ConvertFromDllElement.
            dllElement.key = MainDbKey.ReferencedElementKey.Isn;
            dllElement.key_exp = Key_Exp.ReferencedElementKey;
            dllElement.mode_exp = InitialModeExp.ReferencedElementKey;
            dllElement.file_ynexp = TrueFalseExpression.ConvertToDllElement(File_ynexp);
            dllElement.fground_ynexp = TrueFalseExpression.ConvertToDllElement(Fground_ynexp);
            dllElement.AttachedPopupMenu = AttachedPopupMenu;
            // The (int) casts truncate toward zero, so a Width of 120.9 is saved as 120 and an X
            // of -3.5 as -3. Values that came from the native record round-trip exactly.
            dllElement.box.x = (int)box.X;
            dllElement.box.y = (int)box.Y;
            dllElement.box.dx = (int)box.Width;
            dllElement.box.dy = (int)box.Height;
            dllElement.del_ynexp = TrueFalseExpression.ConvertToDllElement(ForceRecordDelete);
            dllElement.end_ynexp = TrueFalseExpression.ConvertToDllElement(EndTaskCond);
            dllElement.expressions = Expressions;
            dllElement.dtexts = Dtexts;
            dllElement.texts = Texts;
            dllElement.rsevnts = Rsevnts;
            dllElement.isnArgument = IsnArgument;
            dllElement.isnCustomProperties = IsnCustomProperties;
            dllElement.isnCustomValidators = IsnCustomValidators;

            dllElement.buffer_exp = Buffer_Exp;
            dllElement.date = Date;
            dllElement.time = Time;
            dllElement.retval_exp = ReturnValue.ReferencedElementKey;
            // tabbingCycle, the key mode, the initial mode and the other enums are written back as
            // char codes, the inverse of the casts on load.
            dllElement.tabbingCycle = (char)TabbingCycle;
            dllElement.key_mode = (char)Key_Mode;
            dllElement.mode = (char)Mode;
            dllElement.box_dir = (char)Box_Dir;
            dllElement.op_level = Op_Level;
            dllElement.exestate = (char)Exestate;
            dllElement.unique_tsk_sort = (char)Unique_Tsk_Sort;
            dllElement.TskSavep = TskSavep;
            dllElement.RecSavep = RecSavep;
            dllElement.ctl_fld_size = Ctl_Fld_Size;
            dllElement.fld_rng_num = Fld_Rng_Num;
            dllElement.cmp_list_size = Cmp_List_Size;
            dllElement.LocRngCmtOfs = LocRngCmtOfs;
            dllElement.LocRngCmtLen = LocRngCmtLen;
            // Like the counters above, these layout values are copied verbatim, as they were read
            // on load.
            dllElement.VarRangeCount = VarRangeCount;
        }
    }
}
