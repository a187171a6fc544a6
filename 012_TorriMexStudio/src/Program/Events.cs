/*
 * Defines the fixed numbering of editor and runtime events, and attaches metadata to each member
 * that reflection can read: an ItemCategory number with an optional ItemMasks combination, a
 * LocDescription resource key, and, on one member, a DisplayString resource key. The enum carries
 * a TypeConverter attribute, so any code that converts values through TypeDescriptor.GetConverter,
 * such as WPF binding and XAML parsing, goes through LocalizationEnumConverter instead of the
 * default enum converter. Every member has an explicit value, so reordering the lines or inserting
 * new ones never shifts an existing number. Members differ in which attributes they carry: some
 * have none, some only a category, and some a category plus a description key.
 */
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program
{
    /// <summary>
    /// Editor and runtime events with their categories, masks and localized descriptions.
    /// </summary>
    [TypeConverter(typeof(LocalizationEnumConverter))]
    public enum Events
    {
        /// <summary>
        /// Zero is default(Events). An unassigned field, a new array element or the out value of a
        /// failed Enum.TryParse into this type therefore reads as None. None carries no attributes.
        /// </summary>
        None = 0,
        /// <summary>
        /// Char and FormCommand, like None, have no attributes at all. Any code that selects
        /// members by their ItemCategory or LocDescription attribute finds nothing on them and must
        /// cope with a missing attribute.
        /// </summary>
        Char = 1,
        FormCommand = 2,
        /// <summary>
        /// Category 258 appears on four members that are far apart in value: OleCommand (3), Select
        /// (42), PrinterSetup (162) and EdtMarkall (286). A grouping by category can therefore
        /// never be replaced by a numeric range check.
        /// </summary>
        [ItemCategory(258)]
        [LocDescription("OLE2Desc_s")]
        OleCommand = 3,
        /// <summary>
        /// The second attribute argument combines ItemMasks members with |, here Online and
        /// Desktop. Members given only the number pass no mask argument, so the attribute's
        /// one-argument form decides their mask.
        /// </summary>
        [ItemCategory(10, ItemMasks.Online | ItemMasks.Desktop)]
        [LocDescription("MarkPreviousCharDesc_s")]
        EdtMarkprvch = 4,
        [ItemCategory(10, ItemMasks.Online | ItemMasks.Desktop)]
        [LocDescription("MarkNextCharDesc_s")]
        EdtMarknxtch = 5,
        /// <summary>
        /// EdtMarktobeg and EdtMarktoend (6, 7) carry no attributes, unlike the marking members at
        /// 4 and 5 just before them. Anything that selects by attribute includes 4 and 5 but not 6
        /// and 7.
        /// </summary>
        EdtMarktobeg = 6,
        EdtMarktoend = 7,
        /// <summary>
        /// Category 256 appears on many members across the enum, almost always without a
        /// description key. EdtAlignRight at 139 is the one category 256 member that also has a
        /// LocDescription.
        /// </summary>
        [ItemCategory(256)]
        Menubar = 8,
        /// <summary>
        /// Category 6 covers most cursor, field and row movement members, each with its own
        /// description key. Examples are EdtBegfld and EdtEndfld (9, 10), the character, word and
        /// line steps between 43 and 54, and the table block from 62 to 73.
        /// </summary>
        [ItemCategory(6)]
        [LocDescription("BeginFieldDesc_s")]
        EdtBegfld = 9,
        [ItemCategory(6)]
        [LocDescription("EndFieldDesc_s")]
        EdtEndfld = 10,
        /// <summary>
        /// ClipCut (11), ClipCopy (239) and ClipPaste (240) all use category 10 despite the wide
        /// gap in values. EdtUndo (180), RtEdtNull (209), TreeRenameRt (382) and CtrlModify (544)
        /// share the same category.
        /// </summary>
        [ItemCategory(10)]
        [LocDescription("CutDesc_s")]
        ClipCut = 11,
        Scroll = 12,
        /// <summary>
        /// Category 34 without a mask is used by Close and by several runtime members further down,
        /// such as Help (156), RtQuit (393), CloseContext (464) and RtDumpEnvironment (654).
        /// </summary>
        [ItemCategory(34)]
        [LocDescription("CloseDesc_s")]
        Close = 13,
        /// <summary>
        /// Exit is the only member with category 54.
        /// </summary>
        [ItemCategory(54)]
        [LocDescription("ExitDesc_s")]
        Exit = 14,
        WinRefresh = 15,
        [ItemCategory(256)]
        FeDefaults = 16,
        [ItemCategory(256)]
        FeMenuform = 17,
        /// <summary>
        /// Button is the only member with a DisplayString attribute. Its ResourceKey is given as a
        /// named property and is a separate string from the LocDescription key, so the two resource
        /// entries may hold different texts.
        /// </summary>
        [ItemCategory(6)]
        [LocDescription("ButtonPressDesc_s")]
        [DisplayString(ResourceKey = "EventButton_s")]
        Button = 18,
        [ItemCategory(256)]
        TblGotoRow = 19,
        /// <summary>
        /// TblGotoCol, RepExps and EnvoComms (20–22) carry no attributes, while TblGotoRow at 19
        /// carries category 256. The two table positioning members therefore fall into different
        /// attribute groups.
        /// </summary>
        TblGotoCol = 20,
        RepExps = 21,
        EnvoComms = 22,
        /// <summary>
        /// OpenAppl and CloseAppl (23, 24) use category 18 with the Online mask. OsShell at 27 uses
        /// 18 with no mask, and ExitMagic at 28 is the only member with category 22.
        /// </summary>
        [ItemCategory(18, ItemMasks.Online)]
        [LocDescription("OpenApplicationDesc_s")]
        OpenAppl = 23,
        [ItemCategory(18, ItemMasks.Online)]
        [LocDescription("CloseApplicationDesc_s")]
        CloseAppl = 24,
        [ItemCategory(256)]
        ToggleToolkit = 25,
        EnvoActs = 26,
        [ItemCategory(18)]
        [LocDescription("ShelltoOSDesc_s")]
        OsShell = 27,
        [ItemCategory(22)]
        [LocDescription("ExitSystemDesc_s")]
        ExitMagic = 28,
        WinMaximize = 29,
        /// <summary>
        /// Values 30 to 37 are the record and line operations. All of them carry category 42 except
        /// Zoom at 34, which uses 38, as do CtrlHit (242), WebOnDblick (301) and
        /// PostRefreshByParent (559).
        /// </summary>
        [ItemCategory(42)]
        [LocDescription("ModifyRecordsDesc_s")]
        RtoModify = 30,
        [ItemCategory(42)]
        [LocDescription("CreateRecordsDesc_s")]
        RtoCreate = 31,
        [ItemCategory(42)]
        [LocDescription("QueryRecordsDesc_s")]
        RtoQuery = 32,
        [ItemCategory(42)]
        [LocDescription("CancelDesc_s")]
        CancelEvent = 33,
        [ItemCategory(38)]
        [LocDescription("ZoomDesc_s")]
        Zoom = 34,
        [ItemCategory(42)]
        [LocDescription("WideDesc_s")]
        Wide = 35,
        [ItemCategory(42)]
        [LocDescription("DeleteLineDesc_s")]
        Delline = 36,
        [ItemCategory(42)]
        [LocDescription("CreateLineDesc_s")]
        Creline = 37,
        /// <summary>
        /// An explicit ItemCategory(0) is not the same as having no attribute. Reflection finds an
        /// attribute on EdtEraseeol whose number is 0, whereas on Scroll (12) or WinRefresh (15) it
        /// finds no attribute.
        /// </summary>
        [ItemCategory(0)]
        EdtEraseeol = 38,
        [ItemCategory(256)]
        TbleDuplicate = 39,
        [ItemCategory(256)]
        TbleRelocate = 40,
        [ItemCategory(256)]
        TbleOverwrite = 41,
        [ItemCategory(258)]
        [LocDescription("SelectDesc_s")]
        Select = 42,
        [ItemCategory(6)]
        [LocDescription("PreviousCharDesc_s")]
        EdtPrvchar = 43,
        [ItemCategory(6)]
        [LocDescription("NextCharDesc_s")]
        EdtNxtchar = 44,
        /// <summary>
        /// EdtPrvtab and EdtNxttab (45, 46), and later EdtPrvpage and EdtNxtpage (51, 52) and
        /// EdtBegpage through EdtEndform (55–58), carry no attributes. They sit inside a run of
        /// category 6 members that otherwise runs from 43 to 54.
        /// </summary>
        EdtPrvtab = 45,
        EdtNxttab = 46,
        [ItemCategory(6)]
        [LocDescription("PreviousWordDesc_s")]
        EdtPrvword = 47,
        [ItemCategory(6)]
        [LocDescription("NextWordDesc_s")]
        EdtNxtword = 48,
        [ItemCategory(6)]
        [LocDescription("PreviousLineDesc_s")]
        EdtPrvline = 49,
        [ItemCategory(6)]
        [LocDescription("NextLineDesc_s")]
        EdtNxtline = 50,
        EdtPrvpage = 51,
        EdtNxtpage = 52,
        [ItemCategory(6)]
        [LocDescription("BeginLineDesc_s")]
        EdtBegline = 53,
        [ItemCategory(6)]
        [LocDescription("EndLineDesc_s")]
        EdtEndline = 54,
        EdtBegpage = 55,
        EdtEndpage = 56,
        EdtBegform = 57,
        EdtEndform = 58,
        /// <summary>
        /// EdtDelcurch and EdtDelprvch (59, 60) use category 2, not the category 6 of the cursor
        /// movement members around them.
        /// </summary>
        [ItemCategory(2)]
        [LocDescription("DelCurrentCharDesc_s")]
        EdtDelcurch = 59,
        [ItemCategory(2)]
        [LocDescription("DelPreviousCharDesc_s")]
        EdtDelprvch = 60,
        [ItemCategory(6)]
        [LocDescription("BeginNextLineDesc_s")]
        EdtBegnxtline = 61,
        /// <summary>
        /// Values 62 through 73 form an unbroken block of twelve table navigation members, each
        /// with category 6 and its own key. Worked through: TblPrvfld + 11 = 62 + 11 = 73 =
        /// TblEndtbl, and each Prv/Nxt pair differs by one.
        /// </summary>
        [ItemCategory(6)]
        [LocDescription("PreviousFieldDesc_s")]
        TblPrvfld = 62,
        [ItemCategory(6)]
        [LocDescription("NextFieldDesc_s")]
        TblNxtfld = 63,
        [ItemCategory(6)]
        [LocDescription("PreviousRowDesc_s")]
        TblPrvline = 64,
        [ItemCategory(6)]
        [LocDescription("NextRowDesc_s")]
        TblNxtline = 65,
        [ItemCategory(6)]
        [LocDescription("PreviousScreenDesc_s")]
        TblPrvpage = 66,
        [ItemCategory(6)]
        [LocDescription("NextScreenDesc_s")]
        TblNxtpage = 67,
        [ItemCategory(6)]
        [LocDescription("BeginRowDesc_s")]
        TblBegline = 68,
        [ItemCategory(6)]
        [LocDescription("EndRowDesc_s")]
        TblEndline = 69,
        [ItemCategory(6)]
        [LocDescription("BeginScreenDesc_s")]
        TblBegpage = 70,
        [ItemCategory(6)]
        [LocDescription("EndScreenDesc_s")]
        TblEndpage = 71,
        [ItemCategory(6)]
        [LocDescription("BeginTableDesc_s")]
        TblBegtbl = 72,
        [ItemCategory(6)]
        [LocDescription("EndTableDesc_s")]
        TblEndtbl = 73,
        /// <summary>
        /// From here many designer and tool members carry ItemCategory(0) instead of no attribute.
        /// MenuHelp, TabNext and MouseRowcol (74–76) are the first such run.
        /// </summary>
        [ItemCategory(0)]
        MenuHelp = 74,
        [ItemCategory(0)]
        TabNext = 75,
        [ItemCategory(0)]
        MouseRowcol = 76,
        /// <summary>
        /// RtCopyfld uses category 10 with only the Desktop mask, while the marking members at 4
        /// and 5 use the same category with Online | Desktop.
        /// </summary>
        [ItemCategory(10, ItemMasks.Desktop)]
        [LocDescription("DittoDesc_s")]
        RtCopyfld = 77,
        /// <summary>
        /// Most Envo members have no attributes, including EnvoEnv through EnvoPrns (78–83). The
        /// exceptions carry ItemCategory(0): EnvoApplic (173), EnvoChecker (406), EnvoLogging
        /// (500), the colour and font members 507–513 other than 510, and EnvoLogsList (537).
        /// </summary>
        EnvoEnv = 78,
        EnvoColors = 79,
        EnvoSrvrs = 80,
        EnvoDbase = 81,
        EnvoLogs = 82,
        EnvoPrns = 83,
        [ItemCategory(0)]
        MultiMark = 84,
        [ItemCategory(0)]
        FocusNextWin = 85,
        [ItemCategory(256)]
        FeoMenu = 86,
        [ItemCategory(0)]
        RepNxttab = 87,
        [ItemCategory(256)]
        FeoFiles = 88,
        [ItemCategory(256)]
        FeoProgs = 89,
        [ItemCategory(256)]
        FeoHelp = 90,
        EnvoUsers = 91,
        [ItemCategory(256)]
        ViewBreak = 92,
        [ItemCategory(256)]
        FeoExpimp = 93,
        [ItemCategory(0)]
        Corner = 94,
        [ItemCategory(0)]
        TreeAfterOverwrite = 95,
        [ItemCategory(0)]
        TreeCopy = 96,
        [ItemCategory(256)]
        TreeRelocate = 97,
        [ItemCategory(256)]
        TreeOverwrite = 98,
        [ItemCategory(256)]
        TreeCrefather = 99,
        [ItemCategory(256)]
        TreeCreson = 100,
        [ItemCategory(256)]
        TreeDelete = 101,
        [ItemCategory(0)]
        TreeRootOverwrite = 102,
        [ItemCategory(256)]
        TreeExpandTk = 103,
        [ItemCategory(256)]
        TreeCollapseTk = 104,
        [ItemCategory(256)]
        FeAuth = 105,
        [ItemCategory(256)]
        FeProperties = 106,
        [ItemCategory(0)]
        FeOpenLastParked = 107,
        [ItemCategory(256)]
        FeExps = 108,
        [ItemCategory(256)]
        FeForms = 109,
        [ItemCategory(0)]
        FeDataview = 110,
        [ItemCategory(0)]
        FeIofiles = 111,
        [ItemCategory(256)]
        FeSort = 112,
        /// <summary>
        /// EdtMarkprvline uses category 10 with the Desktop mask and the key MarkPrevLineMLEDesc_s.
        /// </summary>
        [ItemCategory(10, ItemMasks.Desktop)]
        [LocDescription("MarkPrevLineMLEDesc_s")]
        EdtMarkprvline = 113,
        HelpDevResources = 114,
        [ItemCategory(256)]
        FeCheck = 115,
        [ItemCategory(256)]
        FeExec = 116,
        [ItemCategory(256)]
        FeXref = 117,
        [ItemCategory(256)]
        FeApg = 118,
        [ItemCategory(256)]
        FeAutodraw = 119,
        [ItemCategory(256)]
        FeForm = 120,
        /// <summary>
        /// EdtMarknxtline carries category 256 and no description key, so it does not share the
        /// category 10 and Desktop mask of EdtMarkprvline at 113.
        /// </summary>
        [ItemCategory(256)]
        EdtMarknxtline = 121,
        /// <summary>
        /// Category 35 without a mask appears on RtoLocate and RtoRange (122, 123), and later on
        /// ColumnFilter (580) and RtIndexChange (585).
        /// </summary>
        [ItemCategory(35)]
        [LocDescription("LocateaRecordDesc_s")]
        RtoLocate = 122,
        [ItemCategory(35)]
        [LocDescription("RangeofRecordsDesc_s")]
        RtoRange = 123,
        /// <summary>
        /// RtoKey (124) and RtoSearch (165) use category 34 with the Online mask. RtoSort (125)
        /// uses 34 with no mask.
        /// </summary>
        [ItemCategory(34, ItemMasks.Online)]
        [LocDescription("ViewByKeyDesc_s")]
        RtoKey = 124,
        [ItemCategory(34)]
        [LocDescription("SortRecordsDesc_s")]
        RtoSort = 125,
        /// <summary>
        /// RtoFiles through RtTovals (126–132) carry no attributes.
        /// </summary>
        RtoFiles = 126,
        RtoReports = 127,
        RtClearvals = 128,
        RtClearval = 129,
        RtDefexp = 130,
        RtFromvals = 131,
        RtTovals = 132,
        /// <summary>
        /// RepCreprg is the only member with category 1. The Rep display members after it (134–137)
        /// all use 256.
        /// </summary>
        [ItemCategory(1)]
        RepCreprg = 133,
        [ItemCategory(256)]
        RepCredsp = 134,
        [ItemCategory(256)]
        RepCrestddsp = 135,
        [ItemCategory(256)]
        RepCopydsp = 136,
        [ItemCategory(256)]
        RepEditdsp = 137,
        /// <summary>
        /// EdtAlignLeft through EdtSizeHgrow (138–147) all use category 256. EdtAlignRight alone
        /// among them adds a key, AlignRightDesc_s, and EdtrPararight at 257 uses that same key.
        /// </summary>
        [ItemCategory(256)]
        EdtAlignLeft = 138,
        [ItemCategory(256)]
        [LocDescription("AlignRightDesc_s")]
        EdtAlignRight = 139,
        [ItemCategory(256)]
        EdtAlignTop = 140,
        [ItemCategory(256)]
        EdtAlignBottom = 141,
        [ItemCategory(256)]
        EdtAlignHcenterForm = 142,
        [ItemCategory(256)]
        EdtAlignVcenterForm = 143,
        [ItemCategory(256)]
        EdtAlignHcenterGroup = 144,
        [ItemCategory(256)]
        EdtAlignVcenterGroup = 145,
        [ItemCategory(256)]
        EdtAlignAdjustTable = 146,
        [ItemCategory(256)]
        EdtSizeHgrow = 147,
        [ItemCategory(256)]
        EdtExteditor = 148,
        /// <summary>
        /// FeDspfldscrn through FeDspname (149–152) carry ItemCategory(0), while the size members
        /// on either side of them (147 and 153, 154) use 256.
        /// </summary>
        [ItemCategory(0)]
        FeDspfldscrn = 149,
        [ItemCategory(0)]
        FeDspfldline = 150,
        [ItemCategory(0)]
        FeDspoutline = 151,
        [ItemCategory(0)]
        FeDspname = 152,
        [ItemCategory(256)]
        EdtSizeVgrow = 153,
        [ItemCategory(256)]
        EdtSizeHshrink = 154,
        UsingHelp = 155,
        [ItemCategory(34)]
        [LocDescription("HelpDesc_s")]
        Help = 156,
        About = 157,
        RtMenu = 158,
        [ItemCategory(0)]
        Idle = 159,
        /// <summary>
        /// RtoPrintData uses category 2 with no mask and the key PrintDataDesc_s.
        /// </summary>
        [ItemCategory(2)]
        [LocDescription("PrintDataDesc_s")]
        RtoPrintData = 160,
        [ItemCategory(256)]
        FeoRights = 161,
        [ItemCategory(258)]
        [LocDescription("PrinterSetupDesc_s")]
        PrinterSetup = 162,
        /// <summary>
        /// Yes and No (163, 164) carry ItemCategory(0), while Ok at 189 has no attribute.
        /// </summary>
        [ItemCategory(0)]
        Yes = 163,
        [ItemCategory(0)]
        No = 164,
        [ItemCategory(34, ItemMasks.Online)]
        [LocDescription("LocateNextDesc_s")]
        RtoSearch = 165,
        [ItemCategory(256)]
        FeShowexp = 166,
        [ItemCategory(256)]
        FeActlist = 167,
        [ItemCategory(256)]
        FeKbdlist = 168,
        /// <summary>
        /// MouseLeft through MouseLeftDrag (169–172) and MouseLeftDbl (175) have no attributes.
        /// Between them, EnvoApplic (173) carries ItemCategory(0) and FeoCtl (174) has none.
        /// </summary>
        MouseLeft = 169,
        MouseRight = 170,
        MouseCenter = 171,
        MouseLeftDrag = 172,
        [ItemCategory(0)]
        EnvoApplic = 173,
        FeoCtl = 174,
        MouseLeftDbl = 175,
        [ItemCategory(256)]
        EdtSizeVshrink = 176,
        [ItemCategory(0)]
        EdtSizeHform = 177,
        [ItemCategory(0)]
        EdtSizeVform = 178,
        [ItemCategory(0)]
        EdtSizeFittofont = 179,
        [ItemCategory(10)]
        [LocDescription("UndoEditingDesc_s")]
        EdtUndo = 180,
        [ItemCategory(256)]
        TreeReturn = 181,
        [ItemCategory(256)]
        Gototop = 182,
        [ItemCategory(256)]
        FeFnclist = 183,
        [ItemCategory(0)]
        EdtGraphic = 184,
        EnvoLogon = 185,
        [ItemCategory(0)]
        ScrlClk = 186,
        [ItemCategory(256)]
        WindowsArng = 187,
        [ItemCategory(0)]
        RepPrvtab = 188,
        Ok = 189,
        [ItemCategory(0)]
        EdtGotoOfs = 190,
        [ItemCategory(0)]
        SelApp = 191,
        EnvoSecrets = 192,
        [ItemCategory(256)]
        FeRghtslist = 193,
        [ItemCategory(256)]
        FeGlbcheck = 194,
        [ItemCategory(256)]
        FeSqlForm = 195,
        EnvoGroups = 196,
        [ItemCategory(256)]
        FeLocate = 197,
        [ItemCategory(256)]
        FeSearch = 198,
        EnvoDbms = 199,
        [ItemCategory(256)]
        FeGetdef = 200,
        /// <summary>
        /// SqlKwdTab through SqlFormAsst (201–206) form a contiguous block that all uses category
        /// 256.
        /// </summary>
        [ItemCategory(256)]
        SqlKwdTab = 201,
        [ItemCategory(256)]
        SqlOprTab = 202,
        [ItemCategory(256)]
        SqlFilTab = 203,
        [ItemCategory(256)]
        SqlFldTab = 204,
        [ItemCategory(256)]
        SqlFlipTab = 205,
        [ItemCategory(256)]
        SqlFormAsst = 206,
        [ItemCategory(256)]
        CtlInfoPpd = 207,
        [ItemCategory(256)]
        CtlInfoNuls = 208,
        [ItemCategory(10)]
        [LocDescription("SettoNULLDesc_s")]
        RtEdtNull = 209,
        Startup = 210,
        EnvoPattrs = 211,
        [ItemCategory(256)]
        WideClose = 212,
        /// <summary>
        /// The rich edit paragraph members use category 2. Font, colour, bullet, left and right
        /// (213, 214, 216, 256, 257) add the Desktop mask, while indent (215), outdent (255) and
        /// centre (258) have no mask.
        /// </summary>
        [ItemCategory(2, ItemMasks.Desktop)]
        [LocDescription("ChangeFontDesc_s")]
        EdtrGetfont = 213,
        [ItemCategory(2, ItemMasks.Desktop)]
        [LocDescription("ChangeColorDesc_s")]
        EdtrGetcolor = 214,
        [ItemCategory(2)]
        [LocDescription("IndentDesc_s")]
        EdtrParaindent = 215,
        [ItemCategory(2, ItemMasks.Desktop)]
        [LocDescription("BulletDesc_s")]
        EdtrParabullet = 216,
        [ItemCategory(0)]
        Printing = 217,
        [ItemCategory(0)]
        CtrlEdtAbort = 218,
        /// <summary>
        /// UserAct1 to UserAct20 fill values 219 to 238 in order, so UserActN = 218 + N; for
        /// example, UserAct7 = 218 + 7 = 225. All twenty share category 130, the Online mask and
        /// the single key GenericEventDesc_s, so they all resolve to the same description key.
        /// Category 130 appears on no other member.
        /// </summary>
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct1 = 219,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct2 = 220,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct3 = 221,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct4 = 222,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct5 = 223,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct6 = 224,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct7 = 225,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct8 = 226,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct9 = 227,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct10 = 228,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct11 = 229,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct12 = 230,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct13 = 231,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct14 = 232,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct15 = 233,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct16 = 234,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct17 = 235,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct18 = 236,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct19 = 237,
        [ItemCategory(130, ItemMasks.Online)]
        [LocDescription("GenericEventDesc_s")]
        UserAct20 = 238,
        [ItemCategory(10)]
        [LocDescription("CopyDesc_s")]
        ClipCopy = 239,
        [ItemCategory(10)]
        [LocDescription("PasteDesc_s")]
        ClipPaste = 240,
        EnvoFonts = 241,
        [ItemCategory(38)]
        [LocDescription("ControlHitDesc_s")]
        CtrlHit = 242,
        /// <summary>
        /// Category 2 with the Desktop mask is shared by PageHeader and PageFooter (243, 244) and
        /// by the rich edit font, colour and bullet members.
        /// </summary>
        [ItemCategory(2, ItemMasks.Desktop)]
        [LocDescription("PageHeaderDesc_s")]
        PageHeader = 243,
        [ItemCategory(2, ItemMasks.Desktop)]
        [LocDescription("PageFooterDesc_s")]
        PageFooter = 244,
        /// <summary>
        /// Category 34 with the Desktop mask appears on exactly six members: Hit (245), Winsize
        /// (249), Winmove (250), BeginDrag (409), BeginDrop (410) and BrowserStsTextChange (529).
        /// </summary>
        [ItemCategory(34, ItemMasks.Desktop)]
        [LocDescription("WindowHitDesc_s")]
        Hit = 245,
        InsertObject = 246,
        PasteLink = 247,
        [ItemCategory(256)]
        FeNamelist = 248,
        [ItemCategory(34, ItemMasks.Desktop)]
        [LocDescription("WindowResizeDesc_s")]
        Winsize = 249,
        [ItemCategory(34, ItemMasks.Desktop)]
        [LocDescription("WindowRepositionDesc_s")]
        Winmove = 250,
        EnvoLang = 251,
        [ItemCategory(0)]
        RtOsMenu = 252,
        OleUpdateLink = 253,
        EnvoHtml = 254,
        [ItemCategory(2)]
        [LocDescription("UnindentDesc_s")]
        EdtrParaoutdent = 255,
        [ItemCategory(2, ItemMasks.Desktop)]
        [LocDescription("AlignLeftDesc_s")]
        EdtrParaleft = 256,
        [ItemCategory(2, ItemMasks.Desktop)]
        [LocDescription("AlignRightDesc_s")]
        EdtrPararight = 257,
        [ItemCategory(2)]
        [LocDescription("CenterDesc_s")]
        EdtrParacenter = 258,
        [ItemCategory(256)]
        EdtrAddhyper = 259,
        [ItemCategory(256)]
        EdtrDelhyper = 260,
        [ItemCategory(256)]
        EdtrSetfont = 261,
        [ItemCategory(256)]
        EdtrSetcolor = 262,
        /// <summary>
        /// The Vc members use ItemCategory(0) throughout, from VcCheckOut at 263 to VcReloadObjects
        /// at 557. The one exception is VcSelectDirectory at 558, which uses 256.
        /// </summary>
        [ItemCategory(0)]
        VcCheckOut = 263,
        [ItemCategory(0)]
        VcCheckIn = 264,
        [ItemCategory(0)]
        VcCheckList = 265,
        [ItemCategory(0)]
        VcUnCheck = 266,
        /// <summary>
        /// TblPlacement and ColSort (267, 268) carry no attributes.
        /// </summary>
        TblPlacement = 267,
        ColSort = 268,
        [ItemCategory(0)]
        VcListUsers = 269,
        EnvoSrvice = 270,
        [ItemCategory(0)]
        ZoomToCompProg = 271,
        [ItemCategory(0)]
        CreateMgconst = 272,
        VisualPartition = 273,
        [ItemCategory(256)]
        FeSqlRange = 274,
        TabPrev = 275,
        /// <summary>
        /// LockingAbort, LockingRetry and LockingDetails (276–278) and Skip (279) all use category
        /// 256.
        /// </summary>
        [ItemCategory(256)]
        LockingAbort = 276,
        [ItemCategory(256)]
        LockingRetry = 277,
        [ItemCategory(256)]
        LockingDetails = 278,
        [ItemCategory(256)]
        Skip = 279,
        [ItemCategory(0)]
        FeFindText = 280,
        [ItemCategory(0)]
        FindReplaceText = 281,
        [ItemCategory(0)]
        ReplaceText = 282,
        [ItemCategory(0)]
        ReplaceAuto = 283,
        [ItemCategory(256)]
        FindRepAdv = 284,
        [ItemCategory(256)]
        FeoRcDplyInvoke = 285,
        [ItemCategory(258)]
        [LocDescription("SelectAllDesc_s")]
        EdtMarkall = 286,
        [ItemCategory(256)]
        ShowMonitor = 287,
        [ItemCategory(0)]
        FlwmtrBrk = 288,
        [ItemCategory(0)]
        FeEdittext = 289,
        [ItemCategory(0)]
        EdtrOpenhyper = 290,
        [ItemCategory(0)]
        VcResyncObjects = 291,
        [ItemCategory(0)]
        ToggleVarswin = 292,
        /// <summary>
        /// RtRefreshRecord uses category 42, like the record operations at 30–37. RtRefreshScreen
        /// and RtRefreshView (294, 295) use 34.
        /// </summary>
        [ItemCategory(42)]
        [LocDescription("RecordFlushDesc_s")]
        RtRefreshRecord = 293,
        [ItemCategory(34)]
        [LocDescription("ScreenRefreshDesc_s")]
        RtRefreshScreen = 294,
        [ItemCategory(34)]
        [LocDescription("ViewRefreshDesc_s")]
        RtRefreshView = 295,
        [ItemCategory(0)]
        TreeGotoNode = 296,
        [ItemCategory(256)]
        FeoComponents = 297,
        [ItemCategory(256)]
        FeLoad = 298,
        [ItemCategory(256)]
        FeoModels = 299,
        [ItemCategory(256)]
        FeoShowWork = 300,
        /// <summary>
        /// The four Web members (301–304) use two categories: 38 for the double-click member, and 6
        /// for click, mouse-out and mouse-over. Only mouse-out and mouse-over add the Desktop mask.
        /// </summary>
        [ItemCategory(38)]
        [LocDescription("DblClickDesc_s")]
        WebOnDblick = 301,
        [ItemCategory(6)]
        [LocDescription("ClickDesc_s")]
        WebClick = 302,
        [ItemCategory(6, ItemMasks.Desktop)]
        [LocDescription("MouseOutDesc_s")]
        WebMouseOut = 303,
        [ItemCategory(6, ItemMasks.Desktop)]
        [LocDescription("MouseOverDesc_s")]
        WebMouseOver = 304,
        [ItemCategory(256)]
        FeoCibInvoke = 305,
        [ItemCategory(256)]
        SaveAsCabinet = 306,
        [ItemCategory(256)]
        FeCmt4obj = 307,
        [ItemCategory(0)]
        GotoIsn = 308,
        [ItemCategory(256)]
        SaveCrf1 = 309,
        [ItemCategory(0)]
        Zoom4Prpsheet = 310,
        [ItemCategory(256)]
        PrintCrf1 = 311,
        CrfResult = 312,
        /// <summary>
        /// Category 66 with the Online mask appears on twelve members: MarkCurr through
        /// MmShiftTblPrvline (313–319) and Marktotop through Invertmarking (395–399).
        /// MmShiftTblPrvpage and MmShiftTblNxtpage (320, 321) carry no attributes.
        /// </summary>
        [ItemCategory(66, ItemMasks.Online)]
        [LocDescription("MarkUnmarkDesc_s")]
        MarkCurr = 313,
        [ItemCategory(66, ItemMasks.Online)]
        [LocDescription("NextRowinMMDesc_s")]
        MmCtrlTblNxtline = 314,
        [ItemCategory(66, ItemMasks.Online)]
        [LocDescription("PrevRowinMMDesc_s")]
        MmCtrlTblPrvline = 315,
        [ItemCategory(66, ItemMasks.Online)]
        [LocDescription("PrevPageinMMDesc_s")]
        MmCtrlTblPrvpage = 316,
        [ItemCategory(66, ItemMasks.Online)]
        [LocDescription("NextPageinMMDesc_s")]
        MmCtrlTblNxtpage = 317,
        [ItemCategory(66, ItemMasks.Online)]
        [LocDescription("NextLineMarkDesc_s")]
        MmShiftTblNxtline = 318,
        [ItemCategory(66, ItemMasks.Online)]
        [LocDescription("PrevLineMarkDesc_s")]
        MmShiftTblPrvline = 319,
        MmShiftTblPrvpage = 320,
        MmShiftTblNxtpage = 321,
        [ItemCategory(0)]
        GotoBrktab = 322,
        [ItemCategory(256)]
        FeEvents = 323,
        [ItemCategory(256)]
        FeBookmark = 324,
        [ItemCategory(0)]
        WmTimer = 325,
        [ItemCategory(0)]
        DeleteFolder = 326,
        /// <summary>
        /// TreeRename (327) and FeCollapseAll (429) are the only category 256 members that add the
        /// Online mask. FeExpandAll at 428 uses 256 with no mask.
        /// </summary>
        [ItemCategory(256, ItemMasks.Online)]
        TreeRename = 327,
        [ItemCategory(0)]
        ToggleNavigator = 328,
        [ItemCategory(0)]
        ToggleProperty = 329,
        [ItemCategory(256)]
        TaskProperties = 330,
        [ItemCategory(0)]
        BrowserCompute = 331,
        [ItemCategory(256)]
        SwitchPanes = 332,
        [ItemCategory(0)]
        GotoObject = 333,
        [ItemCategory(256)]
        ErrErase = 334,
        [ItemCategory(256)]
        ErrEraseAll = 335,
        [ItemCategory(0)]
        BrowserTransBegin = 336,
        [ItemCategory(0)]
        BrowserTransCommit = 337,
        [ItemCategory(0)]
        BrowserEval = 338,
        [ItemCategory(0)]
        BrowserExec = 339,
        [ItemCategory(0)]
        BrowserEsc = 340,
        [ItemCategory(0)]
        BrowserReload = 341,
        [ItemCategory(256)]
        ResetRuntime = 342,
        [ItemCategory(256)]
        TreeClipPasteAsSib = 343,
        [ItemCategory(0)]
        MmStop = 344,
        [ItemCategory(256)]
        FeoShowPropsheet = 345,
        [ItemCategory(256)]
        NavigatorTab = 346,
        [ItemCategory(256)]
        TableList = 347,
        [ItemCategory(256)]
        ProgramList = 348,
        [ItemCategory(256)]
        ErrorList = 349,
        [ItemCategory(256)]
        TblprgConvertion = 350,
        [ItemCategory(256)]
        JumpToFolder = 351,
        [ItemCategory(256)]
        FeHorEqSpacing = 352,
        [ItemCategory(256)]
        FeVerEqSpacing = 353,
        [ItemCategory(256)]
        FeMoveForward = 354,
        [ItemCategory(256)]
        FeMoveBackward = 355,
        [ItemCategory(256)]
        FeSendToBack = 356,
        [ItemCategory(256)]
        FeMoveBringToFront = 357,
        [ItemCategory(256)]
        FeDisplayZorder = 358,
        [ItemCategory(256)]
        FeFitToSizes = 359,
        [ItemCategory(0)]
        FeQuickExp = 360,
        [ItemCategory(256)]
        FeFindReplace = 361,
        [ItemCategory(256)]
        LastReplaced = 362,
        [ItemCategory(256)]
        Replace = 363,
        [ItemCategory(256)]
        ReplaceAll = 364,
        [ItemCategory(0)]
        XrefOnLeafNode = 365,
        [ItemCategory(0)]
        ToolsPreExec = 366,
        [ItemCategory(0)]
        ToolsApplExec = 367,
        [ItemCategory(0)]
        ToolsPostExec = 368,
        [ItemCategory(0)]
        ToolsAutoForegndExec = 369,
        /// <summary>
        /// CloseAllWin uses category 6 with the Online mask, unlike the unmasked category 6 window
        /// steps NextRtWindow and PrevRtWindow (462, 463).
        /// </summary>
        [ItemCategory(6, ItemMasks.Online)]
        [LocDescription("CloseAllDesc_s")]
        CloseAllWin = 370,
        [ItemCategory(256)]
        SelectDirectory = 371,
        [ItemCategory(0)]
        ToggleComments = 372,
        [ItemCategory(256)]
        ShowComments = 373,
        DeleteAll = 374,
        [ItemCategory(256)]
        DbgApp2log = 375,
        [ItemCategory(256)]
        DbgAdd2watch = 376,
        /// <summary>
        /// ExtEvent and the tree members TreeExpand, TreeCollapse and TreeCreChild (377–380) use
        /// category 2, each with its own key.
        /// </summary>
        [ItemCategory(2)]
        [LocDescription("ExternalEventDesc_s")]
        ExtEvent = 377,
        [ItemCategory(2)]
        [LocDescription("ExpandNodeDesc_s")]
        TreeExpand = 378,
        [ItemCategory(2)]
        [LocDescription("CollapseNodeDesc_s")]
        TreeCollapse = 379,
        [ItemCategory(2)]
        [LocDescription("CreateChildDesc_s")]
        TreeCreChild = 380,
        [ItemCategory(0)]
        TreeSelchanging = 381,
        [ItemCategory(10)]
        [LocDescription("EditNodeDesc_s")]
        TreeRenameRt = 382,
        /// <summary>
        /// TreeMovetoParent through TreeMovetoNextsibling (383–386) use category 6. Only the two
        /// sibling moves add the Desktop mask.
        /// </summary>
        [ItemCategory(6)]
        [LocDescription("MoveToParentDesc_s")]
        TreeMovetoParent = 383,
        [ItemCategory(6)]
        [LocDescription("ToFirstChildDesc_s")]
        TreeMovetoFirstchild = 384,
        [ItemCategory(6, ItemMasks.Desktop)]
        [LocDescription("ToPrevSiblingDesc_s")]
        TreeMovetoPrevsibling = 385,
        [ItemCategory(6, ItemMasks.Desktop)]
        [LocDescription("ToNextSiblingDesc_s")]
        TreeMovetoNextsibling = 386,
        [ItemCategory(0)]
        BrowserRollback = 387,
        [ItemCategory(0)]
        VcProgrepCheckOut = 388,
        [ItemCategory(0)]
        VcProgrepCheckIn = 389,
        [ItemCategory(0)]
        MarkAndReplaceText = 390,
        [ItemCategory(0)]
        Refresh = 391,
        [ItemCategory(0)]
        FeExecFromBrowser = 392,
        [ItemCategory(34)]
        [LocDescription("QuitDesc_s")]
        RtQuit = 393,
        [ItemCategory(0)]
        BrowserOpenurl = 394,
        [ItemCategory(66, ItemMasks.Online)]
        [LocDescription("MarkToTopDesc_s")]
        Marktotop = 395,
        [ItemCategory(66, ItemMasks.Online)]
        [LocDescription("MarkToBottomDesc_s")]
        Marktobottom = 396,
        [ItemCategory(66, ItemMasks.Online)]
        [LocDescription("MarkAllDesc_s")]
        Markall = 397,
        [ItemCategory(66, ItemMasks.Online)]
        [LocDescription("UnMarkAllDesc_s")]
        Unmarkall = 398,
        [ItemCategory(66, ItemMasks.Online)]
        [LocDescription("InvertMarkingDesc_s")]
        Invertmarking = 399,
        [ItemCategory(0)]
        WsdlAssist = 400,
        [ItemCategory(0)]
        WsdlHistory = 401,
        [ItemCategory(0)]
        BrowerOptInfo = 402,
        [ItemCategory(256)]
        FeoXcgInvoke = 403,
        [ItemCategory(0)]
        FeoShowChecker = 404,
        [ItemCategory(256)]
        TblNxtErr = 405,
        [ItemCategory(0)]
        EnvoChecker = 406,
        [ItemCategory(0)]
        ToggleChecker = 407,
        [ItemCategory(0)]
        Unused4 = 408,
        [ItemCategory(34, ItemMasks.Desktop)]
        [LocDescription("DragBeginDesc_s")]
        BeginDrag = 409,
        [ItemCategory(34, ItemMasks.Desktop)]
        [LocDescription("DropDesc_s")]
        BeginDrop = 410,
        [ItemCategory(0)]
        FeAppliaction = 411,
        [ItemCategory(0)]
        ToolsMenu = 412,
        [ItemCategory(0)]
        TreeRenameRtExit = 413,
        [ItemCategory(0)]
        FeoComInvoke = 414,
        [ItemCategory(0)]
        FeoWebInvoke = 415,
        [ItemCategory(0)]
        FeoEjbInvoke = 416,
        [ItemCategory(0)]
        FeoJavaInvoke = 417,
        [ItemCategory(0)]
        TreeDragBegin = 418,
        [ItemCategory(0)]
        WhatsNew = 419,
        [ItemCategory(2)]
        [LocDescription("ServerTerminationDesc_s")]
        ServerTermination = 420,
        [ItemCategory(0)]
        VcGetLatestVersion = 421,
        [ItemCategory(0)]
        VcAppGetLatestVersion = 422,
        [ItemCategory(0)]
        VcHistory = 423,
        [ItemCategory(0)]
        VcDifferences = 424,
        [ItemCategory(0)]
        VcGetprojectpath = 425,
        [ItemCategory(0)]
        FeToggleShowSimple = 426,
        [ItemCategory(0)]
        NodeToggleViewSelect = 427,
        [ItemCategory(256)]
        FeExpandAll = 428,
        [ItemCategory(256, ItemMasks.Online)]
        FeCollapseAll = 429,
        [ItemCategory(0)]
        ExitActgetLoop = 430,
        [ItemCategory(0)]
        OnlineHelp = 431,
        [ItemCategory(34)]
        [LocDescription("SubformRefreshDesc_s")]
        SubformRefresh = 432,
        [ItemCategory(256)]
        FeDisplayTabbing = 433,
        [ItemCategory(256)]
        FeSaveProgram = 434,
        [ItemCategory(256)]
        CreateLogicunit = 435,
        [ItemCategory(256)]
        NextHeaderline = 436,
        [ItemCategory(256)]
        PrevHeaderline = 437,
        [ItemCategory(0)]
        ToggleNumCol = 438,
        [ItemCategory(6, ItemMasks.Desktop)]
        [LocDescription("ContextMenuDesc_s")]
        ContextMenu = 439,
        [ItemCategory(0)]
        VarList = 440,
        [ItemCategory(0)]
        VcHistoryDiff = 441,
        [ItemCategory(0)]
        FePerformTab = 442,
        [ItemCategory(256)]
        FeGotoMatch = 443,
        [ItemCategory(0)]
        VcHistoryGet = 444,
        [ItemCategory(0)]
        TreeMarkbymouse = 445,
        [ItemCategory(256)]
        MenusList = 446,
        [ItemCategory(0)]
        FeAutoComplete = 447,
        [ItemCategory(0)]
        NewProject = 448,
        /// <summary>
        /// Category 272 appears only on OpenProject, CloseProject and AddReference (449–451).
        /// NewProject (448) and RecentProjects (452) next to them use 0.
        /// </summary>
        [ItemCategory(272)]
        OpenProject = 449,
        [ItemCategory(272)]
        CloseProject = 450,
        [ItemCategory(272)]
        AddReference = 451,
        [ItemCategory(0)]
        RecentProjects = 452,
        [ItemCategory(0)]
        AgentMsg = 453,
        [ItemCategory(0)]
        VcAddProject = 454,
        [ItemCategory(0)]
        VcOpenProjFromVc = 455,
        [ItemCategory(0)]
        VcExcludeFromVc = 456,
        [ItemCategory(0)]
        Unused3 = 457,
        [ItemCategory(0)]
        FeAbortDbg = 458,
        [ItemCategory(0)]
        DefaultButton = 459,
        [ItemCategory(0)]
        Confirm = 460,
        [ItemCategory(0)]
        ArrowKey = 461,
        [ItemCategory(6)]
        [LocDescription("NextWindowDesc_s")]
        NextRtWindow = 462,
        [ItemCategory(6)]
        [LocDescription("PreviousWindowDesc_s")]
        PrevRtWindow = 463,
        [ItemCategory(34)]
        [LocDescription("CloseContextDesc_s")]
        CloseContext = 464,
        [ItemCategory(0)]
        FormUndo = 465,
        [ItemCategory(0)]
        FormRedo = 466,
        [ItemCategory(0)]
        FormDelCtrl = 467,
        [ItemCategory(256)]
        FeGotoRef = 468,
        [ItemCategory(256)]
        FeGotoDef = 469,
        [ItemCategory(0)]
        ResyncStatus = 470,
        WinMoreDlg = 471,
        [ItemCategory(0)]
        FeTasklogic = 472,
        /// <summary>
        /// Each of these Toggle members carries ItemCategory(0) and is followed by a Show member
        /// with 256: breakpoints 473/474, callstack 481/482, variables 483/484, watchpoints 491/492
        /// and contexts 493/494. ToggleComments and ShowComments (372, 373) follow the same
        /// pairing, while ToggleBreakpoint at 475 is a separate member.
        /// </summary>
        [ItemCategory(0)]
        ToggleBreakpoints = 473,
        [ItemCategory(256)]
        ShowBreakpoints = 474,
        [ItemCategory(0)]
        ToggleBreakpoint = 475,
        [ItemCategory(0)]
        BreakpointsGotoSource = 476,
        /// <summary>
        /// RtCtxLostFocus and RtCtxGotFocus (477, 478) use category 34, as do ProgramRecall (505),
        /// EmptyDataview (521) and RtColumnClick (555).
        /// </summary>
        [ItemCategory(34)]
        [LocDescription("ContextLostFocusDesc_s")]
        RtCtxLostFocus = 477,
        [ItemCategory(34)]
        [LocDescription("ContextGotFocusDesc_s")]
        RtCtxGotFocus = 478,
        [ItemCategory(0)]
        CrrGen = 479,
        [ItemCategory(0)]
        ToggleMonitor = 480,
        [ItemCategory(0)]
        ToggleCallstack = 481,
        [ItemCategory(256)]
        ShowCallstack = 482,
        [ItemCategory(0)]
        ToggleVariables = 483,
        [ItemCategory(256)]
        ShowVariables = 484,
        /// <summary>
        /// DebuggerMode through DebuggerContinue (485–490) form a contiguous block that all carries
        /// ItemCategory(0).
        /// </summary>
        [ItemCategory(0)]
        DebuggerMode = 485,
        [ItemCategory(0)]
        DebuggerBreakNow = 486,
        [ItemCategory(0)]
        DebuggerStep = 487,
        [ItemCategory(0)]
        DebuggerStepInto = 488,
        [ItemCategory(0)]
        DebuggerStepOut = 489,
        [ItemCategory(0)]
        DebuggerContinue = 490,
        [ItemCategory(0)]
        ToggleWatchpoints = 491,
        [ItemCategory(256)]
        ShowWatchpoints = 492,
        [ItemCategory(0)]
        ToggleContexts = 493,
        [ItemCategory(256)]
        ShowContexts = 494,
        [ItemCategory(0)]
        VariablesAddtoWatch = 495,
        [ItemCategory(0)]
        OpenApplicationInternal = 496,
        [ItemCategory(0)]
        DebuggerOpenComponent = 497,
        [ItemCategory(0)]
        ContextsSwitchToCtx = 498,
        [ItemCategory(0)]
        VcProgrepUncheck = 499,
        [ItemCategory(0)]
        EnvoLogging = 500,
        [ItemCategory(0)]
        VcOfflineList = 501,
        [ItemCategory(0)]
        VcWorkOffline = 502,
        [ItemCategory(0)]
        RtCallParallelProg = 503,
        [ItemCategory(0)]
        SingleInstanceExec = 504,
        [ItemCategory(34)]
        [LocDescription("ProgramRecallDesc_s")]
        ProgramRecall = 505,
        [ItemCategory(0)]
        CreateLogicunitFromMenu = 506,
        [ItemCategory(0)]
        EnvoStudioColors = 507,
        [ItemCategory(0)]
        EnvoRteAppColors = 508,
        [ItemCategory(0)]
        EnvoRteIntColors = 509,
        [ItemCategory(0)]
        SendExecReqToRte = 510,
        [ItemCategory(0)]
        EnvoStudioFonts = 511,
        [ItemCategory(0)]
        EnvoRteAppFonts = 512,
        [ItemCategory(0)]
        EnvoRteIntFonts = 513,
        [ItemCategory(0)]
        TabCancel = 514,
        [ItemCategory(0)]
        RtFreeToUse1 = 515,
        [ItemCategory(0)]
        RtFreeToUse2 = 516,
        [ItemCategory(0)]
        WordWrap = 517,
        [ItemCategory(0)]
        WelcomeScreen = 518,
        [ItemCategory(0)]
        TreeContextmenu = 519,
        [ItemCategory(0)]
        FeSearchPrev = 520,
        [ItemCategory(34)]
        [LocDescription("EmptyDataviewDesc_s")]
        EmptyDataview = 521,
        [ItemCategory(0)]
        SetLicense = 522,
        [ItemCategory(0)]
        RemoteDebugAttach = 523,
        [ItemCategory(0)]
        RemoteDebugDetach = 524,
        [ItemCategory(0)]
        RichclientOptInfo = 525,
        [ItemCategory(0)]
        MnumgrCtxUpdate = 526,
        [ItemCategory(0)]
        BrowserMnuProg = 527,
        [ItemCategory(0)]
        PdfSecurity = 528,
        [ItemCategory(34, ItemMasks.Desktop)]
        [LocDescription("BrowserStatusTextChangeDesc_s")]
        BrowserStsTextChange = 529,
        [ItemCategory(0)]
        CnvRichClientTask = 530,
        [ItemCategory(256)]
        NxtRcWindow = 531,
        [ItemCategory(256)]
        PrevRcWindow = 532,
        [ItemCategory(0)]
        Mousewheel = 533,
        [ItemCategory(0)]
        NextCategory = 534,
        [ItemCategory(0)]
        PrevCategory = 535,
        [ItemCategory(0)]
        FeFormsList = 536,
        [ItemCategory(0)]
        EnvoLogsList = 537,
        [ItemCategory(0)]
        FeoPrefEvents = 538,
        [ItemCategory(0)]
        TblReorder = 539,
        [ItemCategory(0)]
        GotoLogicunit = 540,
        [ItemCategory(0)]
        VcProperties = 541,
        [ItemCategory(0)]
        UpdLogicunitFromMenu = 542,
        [ItemCategory(0)]
        FeShowExpTooltip = 543,
        [ItemCategory(10)]
        [LocDescription("ControlModifyDesc_s")]
        CtrlModify = 544,
        [ItemCategory(0)]
        SubformOpen = 545,
        [ItemCategory(256)]
        JumptoObject = 546,
        [ItemCategory(256)]
        ReturntoObject = 547,
        [ItemCategory(0)]
        AboutOld = 548,
        [ItemCategory(256)]
        CrrDotnetAlias = 549,
        [ItemCategory(256)]
        DisableLine = 550,
        [ItemCategory(256)]
        EnableLine = 551,
        [ItemCategory(0)]
        TooltipLbuttondown = 552,
        [ItemCategory(0)]
        BrowserTransAbort = 553,
        [ItemCategory(256)]
        WsdlAssistLite = 554,
        [ItemCategory(34)]
        [LocDescription("ColumnClickDesc_s")]
        RtColumnClick = 555,
        [ItemCategory(256)]
        DataSources = 556,
        [ItemCategory(0)]
        VcReloadObjects = 557,
        [ItemCategory(256)]
        VcSelectDirectory = 558,
        [ItemCategory(38)]
        [LocDescription("PostRefreshbyParentDesc_s")]
        PostRefreshByParent = 559,
        /// <summary>
        /// ComboDropDown through GetDataViewContent (560–563) carry no attributes.
        /// </summary>
        ComboDropDown = 560,
        RaiseButton = 561,
        UpdateDNControlValue = 562,
        GetDataViewContent = 563,
        /// <summary>
        /// Press (564) ends the gap-free run of values that starts at None = 0. It is the only
        /// member whose mask is Mobile | RichClient.
        /// </summary>
        [ItemCategory(6, ItemMasks.Mobile | ItemMasks.RichClient)]
        [LocDescription("PressDesc_s")]
        Press = 564,
        /// <summary>
        /// From here the values are sparse. The ranges 565–567, 570–577, 579, 581–584, 586–593,
        /// 596, 598–633, 635–646 and 648–653 name no member, so casting one of those integers to
        /// Events gives a value that Enum.IsDefined rejects and that ToString prints as digits.
        /// </summary>
        SwitchToOffline = 568,
        /// <summary>
        /// Category 2051 is the largest category number in the enum, and UnavailableServer is the
        /// only member with the mask Desktop | Mobile | RichClient.
        /// </summary>
        [ItemCategory(2051, ItemMasks.Desktop | ItemMasks.Mobile | ItemMasks.RichClient)]
        [LocDescription("UnavailableServerDesc_s")]
        UnavailableServer = 569,
        /// <summary>
        /// OpenFormDesigner is the only member with category 19.
        /// </summary>
        [ItemCategory(19)]
        [LocDescription("OpenFormDesignerDesc_s")]
        OpenFormDesigner = 578,
        [ItemCategory(35)]
        [LocDescription("ColumnFilterDesc_s")]
        ColumnFilter = 580,
        [ItemCategory(35)]
        [LocDescription("IndexChangeDesc_s")]
        RtIndexChange = 585,
        /// <summary>
        /// WebclientRoute, EnterRowEditing, WebClientSubformClose and ContextRemove (594, 595, 597,
        /// 647) all share category 35 with the mask WebClient | Mobile | Online | RichClient. They
        /// are the only members whose mask includes WebClient.
        /// </summary>
        [ItemCategory(35, ItemMasks.WebClient | ItemMasks.Mobile | ItemMasks.Online | ItemMasks.RichClient)]
        [LocDescription("WebClientRouteDesc_s")]
        WebclientRoute = 594,
        [ItemCategory(35, ItemMasks.WebClient | ItemMasks.Mobile | ItemMasks.Online | ItemMasks.RichClient)]
        [LocDescription("EnterRowEditingDesc_s")]
        EnterRowEditing = 595,
        [ItemCategory(35, ItemMasks.WebClient | ItemMasks.Mobile | ItemMasks.Online | ItemMasks.RichClient)]
        [LocDescription("WebClientSubformCloseDesc_s")]
        WebClientSubformClose = 597,
        /// <summary>
        /// CreLineAbove is the only member with category 11, and the only member whose mask is
        /// RichClient alone. Creline at 37 uses 42.
        /// </summary>
        [ItemCategory(11, ItemMasks.RichClient)]
        [LocDescription("CreateLineAboveDesc_s")]
        CreLineAbove = 634,
        [ItemCategory(35, ItemMasks.WebClient | ItemMasks.Mobile | ItemMasks.Online | ItemMasks.RichClient)]
        [LocDescription("ContextRemoveDesc_s")]
        ContextRemove = 647,
        /// <summary>
        /// RtDumpEnvironment holds the highest value, 654. C# accepts duplicate enum values without
        /// complaint, so any new member needs a value that no member above already uses, or two
        /// names would share one number.
        /// </summary>
        [ItemCategory(34)]
        [LocDescription("RtDumpEnvironment_s")]
        RtDumpEnvironment = 654,
    }
}
