/*
 * Holds fixed integer identifiers, grouped by name prefix. Each group has one or more ids
 * containing _WIN and a run of smaller ids for the entries listed with it. No logic or state lives
 * here; other code reads these values as compile-time constants. The _WIN values are all distinct,
 * but the smaller entry ids reuse the same low numbers from group to group, so an entry id only
 * picks out one item when it is paired with its group's window id. C# const values are copied into
 * each referencing assembly at compile time, so a changed number takes effect elsewhere only after
 * those assemblies are rebuilt.
 */
namespace ObneLio.HybridStudio.Navigation
{
    /// <summary>
    /// The type has only public const int members, so callers read values through the type name, as
    /// in MgConstIDs.RANGES_WIN, without creating an instance.
    /// </summary>
    public class MgConstIDs
    {
        /// <summary>
        /// The EXPTAB group has three window ids, 75, 76 and 77. Its entries use 1 to 5 and 8 to
        /// 11, leaving 6 and 7 unused in this group.
        /// </summary>
        public const int EXPTAB_WIN_SPLITTER = 75;
        public const int EXPTAB_CTRL_WIDE_EXP = 2;
        public const int EXPTAB_WIN = 76;
        public const int EXPTAB_VAR_WIDE = 1;
        public const int EXPTAB_VAR_1 = 3;
        public const int EXPTAB_VAR_1_1 = 4;
        public const int EXPTAB_VAR_2 = 5;
        public const int EXPTAB_PUSH_OK = 8;
        public const int EXPTAB_PUSH_CANCEL = 9;
        public const int EXPTAB_PUSH_SHOW = 10;
        public const int EXPTAB_VAR_LIST = 11;
        public const int EXPTAB_CONTINER_WIN = 77;
        /// <summary>
        /// This id has a DSPEDT prefix but sits with the EXPTAB windows. At 79 it leaves 78 unused
        /// between EXPTAB_CONTINER_WIN and itself.
        /// </summary>
        public const int DSPEDT_WIN_FOOTER_FE = 79;

        /// <summary>
        /// RANGES has two windows, 150 and 151. Entries 6 to 11 follow RANGES_VAR_WIN, and entries
        /// 9 to 32 follow RANGES_WIN.
        /// </summary>
        public const int RANGES_VAR_WIN = 150;
        public const int RANGES_VAR_IDX = 6;
        public const int RANGES_VAR_VAR = 7;
        public const int RANGES_VAR_DESC = 8;
        public const int RANGES_VAR_EXP = 9;
        public const int RANGES_VAR_EXP_DESC = 10;
        public const int RANGES_VAR_MODE = 11;
        public const int RANGES_WIN = 151;
        /// <summary>
        /// RANGES_MSQL_EXP and RANGES_VAR_EXP both hold 9, and RANGES_RNG_EXP and
        /// RANGES_VAR_EXP_DESC both hold 10. A lookup by number alone cannot tell them apart; only
        /// the window id used with them can.
        /// </summary>
        public const int RANGES_MSQL_EXP = 9;
        public const int RANGES_RNG_EXP = 10;
        public const int RANGES_DBSQL_RECT = 13;
        public const int RANGES_DB_SQL = 14;
        public const int RANGES_LOC_EXP = 18;
        public const int RANGES_POSITION = 22;
        public const int RANGES_FULL_SEL_RECT = 25;
        public const int RANGES_SHOW = 26;
        public const int RANGES_RNG_ORDER = 27;
        public const int RANGES_LOC_ORDER = 28;
        public const int RANGES_POS_USAGE = 29;
        /// <summary>
        /// The three PUSH_ entries, 30 to 32, are the highest numbers in this group. Most groups
        /// here end with their PUSH_ ids in the same way.
        /// </summary>
        public const int RANGES_PUSH_OK = 30;
        public const int RANGES_PUSH_CANCEL = 31;
        public const int RANGES_PUSH_SHOW = 32;

        /// <summary>
        /// IOFTAB entries run 1 to 7, then jump to 18 to 22. Values 8 to 17 are free within this
        /// group.
        /// </summary>
        public const int IOFTAB_WIN = 154;
        public const int IOFTAB_VAR_EXP = 1;
        public const int IOFTAB_VAR_IDX = 2;
        public const int IOFTAB_VAR_NAME = 3;
        public const int IOFTAB_VAR_PRINTER = 4;
        public const int IOFTAB_VAR_VAR = 5;
        public const int IOFTAB_VAR_PDLG = 6;
        public const int IOFTAB_VAR_ROWS = 7;
        public const int IOFTAB_VAR_MEDIA = 18;
        public const int IOFTAB_VAR_ACCESS = 19;
        public const int IOFTAB_VAR_FORMAT = 20;
        public const int IOFTAB_VAR_PUSH_OK = 21;
        public const int IOFTAB_VAR_PUSH_CANCEL = 22;

        /// <summary>
        /// The last three entries of this group use the prefix MRGTABT rather than MRGTAB. A search
        /// for either prefix alone misses part of the group.
        /// </summary>
        public const int MRGTAB_WIN = 164;
        public const int MRGTAB_VAR_NAME = 1;
        public const int MRGTAB_VAR_IDX = 2;
        public const int MRGTAB_VAR_TAGNAME = 3;
        public const int MRGTAB_VAR_NAMEEXP = 4;
        public const int MRGTAB_VAR_VAR = 5;
        public const int MRGTAB_VAR_EXP = 6;
        public const int MRGTAB_VAR_NAME_H = 7;
        public const int MRGTAB_VAR_PIC = 8;
        public const int MRGTAB_VAR_PIC_EXP = 9;
        public const int MRGTABT_VAR_PUSH_NEW = 19;
        public const int MRGTABT_VAR_PUSH_OK = 20;
        public const int MRGTABT_VAR_PUSH_CANCEL = 21;

        /// <summary>
        /// DSPTAB has no PUSH_ entries. Its ids are 1, then 8 to 13.
        /// </summary>
        public const int DSPTAB_WIN = 172;
        public const int DSPTAB_VAR_EXP_TITLE = 1;
        public const int DSPTAB_VAR_IDX = 8;
        public const int DSPTAB_VAR_NAME = 9;
        public const int DSPTAB_VAR_CLASS = 10;
        public const int DSPTAB_VAR_MODE = 11;
        public const int DSPTAB_VAR_STYLE = 12;
        public const int DSPTAB_VAR_EXP_TEXT = 13;

        /// <summary>
        /// Two window ids, 174 and 175, enclose the EVENT_VAR_ entries 10 to 20. The names alone do
        /// not say which of the two windows those entries go with.
        /// </summary>
        public const int EVENT_TAB_WIN_MAINPRG = 174;
        public const int EVENT_VAR_IDX = 10;
        public const int EVENT_VAR_DESC = 11;
        public const int EVENT_VAR_INTERVAL = 12;
        public const int EVENT_VAR_NAME = 13;
        public const int EVENT_VAR_EXP = 14;
        public const int EVENT_VAR_EXP_DSP = 15;
        public const int EVENT_VAR_PUBNAME = 16;
        public const int EVENT_VAR_PARAMS = 17;
        public const int EVENT_VAR_TYPE = 18;
        public const int EVENT_VAR_FORCE_EXIT = 19;
        public const int EVENT_VAR_EXPOSE = 20;
        public const int EVENT_TAB_WIN = 175;

        /// <summary>
        /// DTCTL entries use 1 and 3 to 7, with the two PUSH entries at 12 and 13.
        /// </summary>
        public const int DTCTL_FLDRNG_WIN = 178;
        public const int DTCTL_FLDRNG_EXP_DESC = 1;
        public const int DTCTL_FLDRNG_IDX = 3;
        public const int DTCTL_FLDRNG_FLD = 4;
        public const int DTCTL_FLDRNG_FLD_NAME = 5;
        public const int DTCTL_FLDRNG_FROM = 6;
        public const int DTCTL_FLDRNG_TO = 7;
        public const int DTCTL_FLD_PUSH_SELECT = 12;
        public const int DTCTL_FLD_PUSH_CANCEL = 13;

        /// <summary>
        /// ARGTAB has seven window ids, 193 to 199 in an unbroken run. Entry ids listed under
        /// different windows overlap: ARGTAB_VAR_PRM_IDX and ARGTAB_VAR_EXP_LT are both 6, and
        /// ARGTAB_VAR_PRM_PIC_H and ARGTAB_VAR_DESC_H_LT are both 8.
        /// </summary>
        public const int ARGTAB_WIN_ARGMATCH = 193;
        public const int ARGTAB_VAR_PRM_IDX = 6;
        public const int ARGTAB_VAR_PRM_NAME = 7;
        public const int ARGTAB_VAR_PRM_PIC_H = 8;
        public const int ARGTAB_VAR_PRM_PIC = 9;
        public const int ARGTAB_VAR_PRM_ATTR = 10;
        public const int ARGTAB_WIN_ARGMATCHCOMP = 194;
        public const int ARGTAB_WIN_WIDE = 195;
        /// <summary>
        /// These entries, 12 to 26 with 18 and 20 unused, follow ARGTAB_WIN_WIDE in the listing.
        /// Their numbers stay clear of the PRM_ entries 6 to 10 above.
        /// </summary>
        public const int ARGTAB_VAR_1 = 12;
        public const int ARGTAB_VAR_VAR = 13;
        public const int ARGTAB_VAR_EXP = 14;
        public const int ARGTAB_VAR_DESC = 15;
        public const int ARGTAB_VAR_DESC_H = 16;
        public const int ARGTAB_VAR_NAME = 17;
        public const int ARGTAB_VAR_XSDTYPE = 19;
        public const int ARGTAB_VAR_ITM_DESC = 21;
        public const int ARGTAB_VAR_SKIP = 22;
        public const int ARGTAB_VAR_MODE = 23;
        public const int ARGTAB_VAR_HEADER = 24;
        public const int ARGTAB_VAR_PUSH_OK = 25;
        public const int ARGTAB_VAR_PUSH_CANCEL = 26;
        public const int ARGTAB_WIN_SKIP = 196;
        public const int ARGTAB_WIN_NAME = 197;
        public const int ARGTAB_WIN = 198;
        public const int ARGTAB_WIN_WEBS_LITE = 199;
        /// <summary>
        /// The _LT entries follow ARGTAB_WIN_WEBS_LITE and reuse numbers already taken by the
        /// non-_LT entries. For example, ARGTAB_VAR_MODE_LT and ARGTAB_VAR_1 are both 12.
        /// </summary>
        public const int ARGTAB_VAR_1_LT = 4;
        public const int ARGTAB_VAR_NAME_LT = 5;
        public const int ARGTAB_VAR_EXP_LT = 6;
        public const int ARGTAB_VAR_DESC_LT = 7;
        public const int ARGTAB_VAR_DESC_H_LT = 8;
        public const int ARGTAB_VAR_REMOTE_NAME_LT = 9;
        public const int ARGTAB_VAR_NAMESPACE_LT = 10;
        public const int ARGTAB_VAR_XSD_TYPE_LT = 11;
        public const int ARGTAB_VAR_MODE_LT = 12;
        public const int ARGTAB_VAR_HEADER_LT = 13;
        /// <summary>
        /// The _LT PUSH ids are 23 and 24, one lower than the non-_LT ARGTAB_VAR_PUSH_OK and
        /// ARGTAB_VAR_PUSH_CANCEL at 25 and 26.
        /// </summary>
        public const int ARGTAB_VAR_PUSH_OK_LT = 23;
        public const int ARGTAB_VAR_PUSH_CANCEL_LT = 24;

        /// <summary>
        /// TASKEDT has only two entries, 1 and 6.
        /// </summary>
        public const int TASKEDT_WIN = 201;
        public const int TASKEDT_VAR_DUMMY = 1;
        public const int TASKEDT_VAR_PUSH_DUMMY = 6;

        /// <summary>
        /// TASKRULE entries are 1 plus an unbroken run from 6 to 49. A new entry therefore cannot
        /// take a free number inside that run; 2 to 5 and anything above 49 are the open values.
        /// </summary>
        public const int TASKRULE_WIN = 202;
        public const int TASKRULE_VAR_EXP_TITLE = 1;
        public const int TASKRULE_VAR_BREAKPOINT = 6;
        public const int TASKRULE_VAR_EXEC_INFO = 7;
        public const int TASKRULE_VAR_IDX = 8;
        public const int TASKRULE_VAR_LOGIC_LIST = 9;
        public const int TASKRULE_VAR_OPERATION_LIST = 10;
        public const int TASKRULE_VAR_OPERATION_ALPHA = 11;
        public const int TASKRULE_VAR_NAME_UNICODE = 12;
        public const int TASKRULE_VAR_HDR_EVENT_NAME = 13;
        public const int TASKRULE_VAR_SUB_LIST = 14;
        public const int TASKRULE_VAR_KEY = 15;
        public const int TASKRULE_VAR_PARM1_UNICODE = 16;
        public const int TASKRULE_VAR_PARM1_NUM = 17;
        public const int TASKRULE_VAR_PARM1_YNEXP = 18;
        public const int TASKRULE_VAR_HDR_TEXT1 = 19;
        public const int TASKRULE_VAR_REMARK_TEXT = 20;
        public const int TASKRULE_VAR_PARM1_DESC_BIG = 21;
        public const int TASKRULE_VAR_HDR_CTRL_NAME1 = 22;
        public const int TASKRULE_VAR_PARM1_DESC = 23;
        public const int TASKRULE_VAR_HDR_GRP_VAR = 24;
        public const int TASKRULE_VAR_HDR_GRP_VAR_DESC = 25;
        public const int TASKRULE_VAR_HDR_TEXT2 = 26;
        public const int TASKRULE_VAR_HDR_CTRL_NAME2 = 27;
        public const int TASKRULE_VAR_PARM2_DESC = 28;
        public const int TASKRULE_VAR_TEXT2 = 29;
        public const int TASKRULE_VAR_MODEL_NUM = 30;
        public const int TASKRULE_VAR_PARM2_NUM = 31;
        public const int TASKRULE_VAR_PARM2_DESC_BIG = 32;
        public const int TASKRULE_VAR_HDR_TEXT3 = 33;
        public const int TASKRULE_VAR_PICTURE = 34;
        public const int TASKRULE_VAR_TEXT3 = 35;
        public const int TASKRULE_VAR_HDR_RET_EXP = 36;
        public const int TASKRULE_VAR_PARM3_UNICODE = 37;
        public const int TASKRULE_VAR_PARM3_YNEXP = 38;
        public const int TASKRULE_VAR_HDR_RET_EXP_DESC = 39;
        public const int TASKRULE_VAR_TEXT4 = 40;
        public const int TASKRULE_VAR_PARM4_NUM = 41;
        public const int TASKRULE_VAR_PARM4_YNEXP = 42;
        public const int TASKRULE_VAR_PARM4_DESC = 43;
        /// <summary>
        /// EXPAND and SEPARATOR are adjacent here, at 44 and 45. DATAVIEW keeps the same pair
        /// adjacent, at 28 and 29.
        /// </summary>
        public const int TASKRULE_VAR_EXPAND = 44;
        public const int TASKRULE_VAR_SEPARATOR = 45;
        public const int TASKRULE_VAR_HDR_DIR_LIST = 46;
        public const int TASKRULE_VAR_PARM2_LIST = 47;
        public const int TASKRULE_VAR_HDR_SCOPE_LIST = 48;
        public const int TASKRULE_VAR_EXP_TEXT = 49;

        /// <summary>
        /// DATAVIEW has the same shape as TASKRULE: EXP_TITLE at 1, an unbroken run from 6 to 34,
        /// IDX at 8 and EXP_TEXT as the last value.
        /// </summary>
        public const int DATAVIEW_WIN = 203;
        public const int DATAVIEW_VAR_EXP_TITLE = 1;
        public const int DATAVIEW_VAR_WATCHPOINT = 6;
        public const int DATAVIEW_VAR_EXEC_INFO = 7;
        public const int DATAVIEW_VAR_IDX = 8;
        public const int DATAVIEW_VAR_KEY = 9;
        public const int DATAVIEW_VAR_SRC_NUM = 10;
        public const int DATAVIEW_VAR_FLD_NUM = 11;
        public const int DATAVIEW_VAR_REMARK = 12;
        public const int DATAVIEW_VAR_SRC_DESC = 13;
        public const int DATAVIEW_VAR_FLD_DESC = 14;
        public const int DATAVIEW_VAR_MODEL_NUM = 15;
        public const int DATAVIEW_VAR_ORDER_TXT = 16;
        public const int DATAVIEW_VAR_PICTURE = 17;
        public const int DATAVIEW_VAR_ORDER = 18;
        public const int DATAVIEW_VAR_DIRECTION_TXT = 19;
        public const int DATAVIEW_VAR_LOCATE_FROM_TXT = 20;
        public const int DATAVIEW_VAR_LOCATE_FROM = 21;
        public const int DATAVIEW_VAR_LOCATE_TO_TXT = 22;
        public const int DATAVIEW_VAR_LOCATE_TO = 23;
        public const int DATAVIEW_VAR_INIT_EXP_TXT = 24;
        public const int DATAVIEW_VAR_INIT_EXP = 25;
        public const int DATAVIEW_VAR_CND_EXP = 26;
        public const int DATAVIEW_VAR_INIT_DESC = 27;
        public const int DATAVIEW_VAR_EXPAND = 28;
        public const int DATAVIEW_VAR_SEPARATOR = 29;
        public const int DATAVIEW_VAR_HDR_TYPE = 30;
        public const int DATAVIEW_VAR_OPER_TYPE = 31;
        public const int DATAVIEW_VAR_ATTRIBUTE = 32;
        public const int DATAVIEW_VAR_DIRECTION = 33;
        public const int DATAVIEW_VAR_EXP_TEXT = 34;

        /// <summary>
        /// TSKPROP is the largest group, with entry ids from 16 to 141 and many gaps, for example
        /// 17, 18 and 20. A new id must avoid every number already used inside this group.
        /// </summary>
        public const int TSKPROP_WIN = 204;
        public const int TSKPROP_VAR_CYCLE_RECORD = 16;
        /// <summary>
        /// Some names here contain _WIN, such as this one at 19 and TSKPROP_VAR_CLOSE_TSK_WIN at
        /// 33. These values lie in the group's entry run, not among the window ids listed with a
        /// _WIN suffix at the start of each group.
        /// </summary>
        public const int TSKPROP_VAR_OPEN_TSK_WIN = 19;
        public const int TSKPROP_VAR_TSK_NAME = 21;
        public const int TSKPROP_VAR_OPTION = 24;
        public const int TSKPROP_VAR_QUERY = 25;
        public const int TSKPROP_VAR_TRANS_BEGIN_VAR = 27;
        public const int TSKPROP_VAR_CONFIRM_UPDATE = 30;
        public const int TSKPROP_VAR_CLOSE_TSK_WIN = 33;
        public const int TSKPROP_VAR_MODIFY = 36;
        public const int TSKPROP_VAR_LOCATE = 37;
        public const int TSKPROP_VAR_CONFIRM_CANCEL = 40;
        public const int TSKPROP_VAR_INITIAL_MODE_EXP = 41;
        public const int TSKPROP_VAR_MAIN_DSP = 45;
        public const int TSKPROP_VAR_CREATE = 49;
        public const int TSKPROP_VAR_ALLOW_EMPTY_DATAVIEW = 50;
        public const int TSKPROP_VAR_RANGE = 51;
        public const int TSKPROP_VAR_FORCE_RECORD_SUFFIX = 53;
        public const int TSKPROP_VAR_END_TSK_COND = 55;
        public const int TSKPROP_VAR_ICON_FILE = 57;
        public const int TSKPROP_VAR_PRELOAD_VIEW = 60;
        public const int TSKPROP_VAR_DELETE = 61;
        public const int TSKPROP_VAR_FORCE_RECORD_DEL = 63;
        public const int TSKPROP_VAR_FOREGROUND_WIN = 68;
        public const int TSKPROP_VAR_REFRESH_TSK_WIN = 70;
        public const int TSKPROP_VAR_ALLOWED_END_USER_FUNCTIONALITIES = 73;
        public const int TSKPROP_VAR_RETURN_VALUE = 74;
        /// <summary>
        /// This value, 77, equals EXPTAB_CONTINER_WIN. Window ids and entry ids therefore do not
        /// occupy separate numeric ranges, and code comparing an id must know which kind it holds.
        /// </summary>
        public const int TSKPROP_VAR_HEADERS = 77;
        public const int TSKPROP_VAR_HEADERS_VAR_TEXT = 78;
        /// <summary>
        /// This id lacks the VAR_ infix but sits in the same numeric run as the TSKPROP_VAR_
        /// entries. The same holds for TSKPROP_STUDIO_EXECUTION_GROUP at 106.
        /// </summary>
        public const int TSKPROP_RICHCLIENT_MDI_GROUP = 80;
        public const int TSKPROP_VAR_GROUP_ROUTE = 81;
        public const int TSKPROP_VAR_SELECT_TABLE = 82;
        public const int TSKPROP_VAR_KEEP_CTX = 83;
        public const int TSKPROP_VAR_INDEX_CHANGE = 86;
        public const int TSKPROP_VAR_INDEX_OPT = 87;
        public const int TSKPROP_VAR_ROUTE_PATH = 92;
        public const int TSKPROP_VAR_ALLOW_EVENTS = 93;
        public const int TSKPROP_VAR_CHUNK_SIZE = 97;
        public const int TSKPROP_VAR_SORT = 99;
        public const int TSKPROP_VAR_LOCATE_QUERY = 100;
        public const int TSKPROP_VAR_SQL_STMT_OUTPUT = 103;
        public const int TSKPROP_VAR_REC_EVENT_INTERVAL = 105;
        public const int TSKPROP_STUDIO_EXECUTION_GROUP = 106;
        public const int TSKPROP_VAR_TASKID = 108;
        public const int TSKPROP_VAR_EXIT_URL = 109;
        public const int TSKPROP_VAR_IO_REDIRECT = 112;
        public const int TSKPROP_VAR_PRINT_DATA = 114;
        public const int TSKPROP_VAR_RECORDS_PER_PAGE = 117;
        public const int TSKPROP_VAR_PROG_SOURCE_NAME = 119;
        public const int TSKPROP_VAR_DATAVIEW_RESULT_SET_LIMIT = 121;
        public const int TSKPROP_VAR_TRANS_MODE = 122;
        /// <summary>
        /// From 122 to 141 the TSKPROP ids run without gaps, ending with the two PUSH_ entries at
        /// 140 and 141.
        /// </summary>
        public const int TSKPROP_VAR_PARALLEL_EXEC = 123;
        public const int TSKPROP_VAR_TABBING_CYCLE = 124;
        public const int TSKPROP_VAR_TRANS_BEGIN = 125;
        public const int TSKPROP_VAR_TSK_TYPE = 126;
        public const int TSKPROP_VAR_TSK_INTERACTIVE = 127;
        public const int TSKPROP_VAR_TSK_OFFLINE = 128;
        public const int TSKPROP_VAR_INITIATE_MAIN_PRG = 129;
        public const int TSKPROP_VAR_INITIAL_MODE = 130;
        public const int TSKPROP_VAR_COPY_GLB_PARAMS = 131;
        public const int TSKPROP_VAR_SINGLE_INSTANCE = 132;
        public const int TSKPROP_VAR_EVALUATE_COND = 133;
        public const int TSKPROP_VAR_CACHE_STG = 134;
        public const int TSKPROP_VAR_LOCK_STG = 135;
        public const int TSKPROP_VAR_ERR_STG = 136;
        public const int TSKPROP_VAR_RC_CLOSE_TASKS = 137;
        public const int TSKPROP_VAR_RESIDENT_TSK = 138;
        public const int TSKPROP_VAR_RUN_PROJECT_AS = 139;
        public const int TSKPROP_VAR_PUSH_OK = 140;
        public const int TSKPROP_VAR_PUSH_CANCEL = 141;

        /// <summary>
        /// EVENTTAB_MODEL_VAR_NAME at 3 drops the PARAM part of the prefix, yet it fills the gap in
        /// the 1 to 6 run of the EVENTTAB_PARAM_VAR_ entries.
        /// </summary>
        public const int EVENTTAB_PARAM_WIN = 293;
        public const int EVENTTAB_PARAM_VAR_DESC = 1;
        public const int EVENTTAB_PARAM_VAR_TYP = 2;
        public const int EVENTTAB_MODEL_VAR_NAME = 3;
        public const int EVENTTAB_PARAM_VAR_PIC_H = 4;
        public const int EVENTTAB_PARAM_VAR_IDX = 5;
        public const int EVENTTAB_PARAM_VAR_PIC = 6;
        /// <summary>
        /// The group jumps from 6 to 13 here. Values 7 to 12 are free within this group.
        /// </summary>
        public const int EVENTTAB_PARAM_VAR_ATTR = 13;
        public const int EVENTTAB_PARAM_VAR_PUSH_OK = 14;
        public const int EVENTTAB_PARAM_VAR_PUSH_CANCEL = 15;

        /// <summary>
        /// The window id uses the prefix CODE_SNIPPET, while its entries use SNIPPET_VAR_. Entries
        /// are 6, 8, 10, 11, 13 and 15 to 20, with OK and CANCEL last.
        /// </summary>
        public const int CODE_SNIPPET_WIN = 305;
        public const int SNIPPET_VAR_METHOD_NAME = 6;
        public const int SNIPPET_VAR_ARGUMENTS = 8;
        public const int SNIPPET_VAR_RETURN_VALUE = 10;
        public const int SNIPPET_VAR_RETURN_VALUE_DESC = 11;
        public const int SNIPPET_VAR_RETURN_TYPE = 13;
        public const int SNIPPET_VAR_LANGUAGE = 15;
        public const int SNIPPET_VAR_COMPACT_FRAMEWORK = 16;
        public const int SNIPPET_VAR_CODE = 17;
        public const int SNIPPET_VAR_AUTOCOMP_LIST = 18;
        public const int SNIPPET_VAR_OK = 19;
        public const int SNIPPET_VAR_CANCEL = 20;


        /// <summary>
        /// CUSTOM_PROPERTIES_WIN and CUSTOM_VALIDATORS_WIN are adjacent, at 356 and 357. Their
        /// entries drop the underscore in the prefix (CUSTOMPROPERTIES_, CUSTOMVALIDATORS_), and
        /// neither group has OK or CANCEL entries.
        /// </summary>
        public const int CUSTOM_PROPERTIES_WIN = 356;
        public const int CUSTOMPROPERTIES_TAB_VAR_1 = 6;
        public const int CUSTOMPROPERTIES_TAB_VAR_NAME = 7;
        public const int CUSTOMPROPERTIES_TAB_VAR_EXP = 8;
        public const int CUSTOMPROPERTIES_TAB_VAR_DESC = 9;

        public const int CUSTOM_VALIDATORS_WIN = 357;
        /// <summary>
        /// The validator entries repeat the property layout shifted up by one: VAR_1 is 7 here
        /// against 6, and NAME is 8 against 7. They then add ERROR_EXP at 10 and ERR_MSG at 11.
        /// </summary>
        public const int CUSTOMVALIDATORS_TAB_VAR_1 = 7;
        public const int CUSTOMVALIDATORS_TAB_VAR_NAME = 8;
        public const int CUSTOMVALIDATORS_TAB_VAR_EXP = 9;
        public const int CUSTOMVALIDATORS_TAB_VAR_ERROR_EXP = 10;
        public const int CUSTOMVALIDATORS_TAB_VAR_ERR_MSG = 11;
    }
}
