/*
 * Assigns a fixed integer id to each studio command, grouped into numeric blocks such as 257 to
 * 277 for line editing, 515 to 556 for zoom, checker and expression tools, and 8198 to 8218 for
 * the checker pane filters, help and web tools. Values are explicit, so reordering declarations
 * changes nothing, but a new member must take a number not yet used anywhere in the list. The
 * trailing members reuse earlier values as second names, so both spellings convert to and from the
 * same int.
 */
namespace TorriMex.Studio.Forms
{
	/// <summary>
	/// The underlying type is int; because several names share a value, a switch can list only one
	/// of them per value, since case labels with equal constants do not compile.
	/// </summary>
	public enum StudioCommand
	{
		/// <summary>
		/// Line commands occupy 257 to 277, but their declarations are scattered: the toolbox ids
		/// 274 to 276 and DeleteLineRange (277) appear further down.
		/// </summary>
		CreateLine = 257,
        DeleteLine = 258,
        /// <summary>
        /// Delete, Cut, Copy, Paste, Undo and Redo use small values, 15 to 28, outside the line
        /// block.
        /// </summary>
        Delete = 17,
        CreateHeaderLine = 259,
        CreateLineBefore = 260,
        CreateHeaderLineBefore = 261,
        GenerateProgram = 262,
        StopProgram = 263,
        CreateSubtask = 264,
        CreateParent = 265,
        Cancel = 266,
        Cut = 16,
        Copy = 15,
        Paste = 26,
        PasteAsSibling = 272,
        OverwriteSubtree = 273,
        /// <summary>
        /// Zoom starts the 515 block; GetDefinition (518) and MGZoom (519) follow it further down,
        /// and the checker ids from 520 continue it.
        /// </summary>
        Zoom = 515,
        LoadComponent = 516,
        DotNetAliases = 517,
        ExportDialog = 769,
        ImportDialog = 770,
        /// <summary>
        /// CreateCabinetFile and ExternalCommand form a block of their own at 1025 and 1026.
        /// </summary>
        CreateCabinetFile = 1025,
        ExternalCommand = 1026,
        GetDefinition = 518,
        MGZoom = 519,

        /// <summary>
        /// The go-to ids run consecutively from 1283 to 1289.
        /// </summary>
        GoToModels = 1283,
        GoToData = 1284,
        GoToPrograms = 1285,
        GoToHelp = 1286,
        GoToRights = 1287,
        GoToMenus = 1288,
        GoToCRR = 1289,
        /// <summary>
        /// This block skips values: for example 1536 to 1538, 1546 to 1551 and 1578 to 1583 are
        /// unused, so before taking one, check the later declarations such as SelectAncestorForm
        /// (1559) and CheckerPreviewPane (1574) that also fall in this range.
        /// </summary>
        LocateObject = 1535,
        OpenExpressionEditor = 1539,
        OpenTaskProperties = 1540,
        TaskGoToDataView = 1541,
        TaskGoToLogic = 1542,
        TaskGoToUserEvents = 1543,
        TaskGoToRange = 1544,
        TaskGoToForms = 1545,
        TaskGoToIODevices = 1552,
        TaskGoToIOForms = 1553,
        TaskGoToTaskTree = 1554,
        RepeatEntries = 1555,
        MoveEntries = 1556,
        OverwriteEntry = 1557,
        JumpToRow = 1558,
        OpenSignatureHelp = 1561,
        ExpressionEditorGoToErrors = 1568,
        ExpressionEditorGoToMenus = 1569,
        ExpressionEditorGoToLogicalNames = 1570,
        ExpressionEditorGoToForms = 1571,
        ExpressionEditorGoToVariables = 1572,
        FindMagicObject = 1573,
       
        TaskGoToDataSources = 1576,
        TaskGoToAPGOnTask = 1577,
        TaskGoToSQLCommand = 1584,
        TaskGoToProperties = 1585,
        TaskGoToRights = 1586,
        TaskGoToSort = 1587,

        /// <summary>
        /// ExecuteNextChecker is 530 although it is declared before ExecuteCheckerToEnd (521); only
        /// the numbers matter for conversions.
        /// </summary>
        ExecuteChecker = 520,
        ExecuteNextChecker = 530,
        ExecuteCheckerToEnd = 521,
        ToggleExpressionMode = 522,
        RunCurrentProgram = 528,
        RunCurrentProject = 529,

        /// <summary>
        /// Designer layout commands take 1793 to 1796. The go-to and create ids follow at 1797 to
        /// 1813, leaving 1802 to 1807 unused. Parent linking and button handlers fill 1815 to 1821.
        /// </summary>
        ShowZOrder = 1793,
        FitControlSize = 1794,
        MoveForward = 1795,
        MoveBackward = 1796,

        LinkParent = 1815,
        UnlinkParent = 1816,

        GoToControlPrefix = 1797,
        GoToControlSuffix = 1798,
        GoToEventZoom = 1799,
        GoToVariableChange = 1800,
        GoToControlVerification = 1801,
        CreateControlPrefix = 1808,
        CreateControlSuffix = 1809,
        CreateEventZoom = 1810,
        CreateVariableChange = 1811,
        CreateControlVerification = 1812,
        CreateHandler = 1813,
        /// <summary>
        /// At 39321, GoToHandlerPlaceHolder lies outside every other block, above even
        /// FormEditorCancel.
        /// </summary>
        GoToHandlerPlaceHolder = 39321,

        CreateButtonEventHandler = 1821,
        GoToButtonEventHandler = 1818,
        GotoObject = 1819,
        ReturnFromObject = 1820,

        FitToForm = 2074,
        ShowComment = 1588,
        
        MobileDesignMode = 2051,
        ResetToolbox = 2052,

        ErrorListToolBar = 544,
        /// <summary>
        /// The three context menu ids, 4448, 4464 and 4480, are 16 apart; the checker filters and
        /// Help run 8198 to 8202.
        /// </summary>
        FormDesignerControlContextMenu = 4464,
        FormDesignerFormContextMenu = 4480,
        TaskTreeContextMenu = 4448,
        CheckerPaneErrorsFilter = 8198,
        CheckerPaneWarningsFilter = 8199,
        /// <summary>
        /// CheckerPanInformationFilter keeps its spelling; CheckerFilterInfos at the end is a
        /// second name for the same 8200.
        /// </summary>
        CheckerPanInformationFilter = 8200,
        Help = 8201,
        GenerateWebApplication = 8216,
        GenerateFormComponent = 8212,
        WebApplicationSettings = 8213,
        VerifyWebEnvironment = 8214,
        OpenInVisualCode = 8215,
        ShowRecentLog = 8217,
        GenerateControlsAccessor = 8218,
        /// <summary>
        /// Undo and Redo (27, 28) sit right after Paste (26) in the small-value block.
        /// </summary>
        Undo = 27,
        Redo = 28,
        /// <summary>
        /// VariableToolbox, MobileFormPreview and ModelToolbox take 274 to 276, continuing the line
        /// block after OverwriteSubtree (273), with 267 to 271 unused.
        /// </summary>
        VariableToolbox = 274,
        MobileFormPreview = 275,
        ModelToolbox = 276,
        CheckerPreviewPane = 1574,
        CRFPreviewPane = 1575,
        IndicateParent = 1817,
        DeleteLineRange = 277,
		SelectAncestorForm = 1559,
		AncestorFormGetList = 1560,
		GenerateControlHTML = 1563,
		GenerateControlHTMLWithChildren = 1564,

        /// <summary>
        /// 0x7888 is 30856 in decimal, the only value written in hexadecimal here; conversions and
        /// aliases see only the number.
        /// </summary>
        FormEditorCancel = 0x7888,

        /// <summary>
        /// Zoom windows, pastes and tools of the package, after the zoom and checker ids (515 to 530).
        /// </summary>
        StudioCommand_ZoomModel = 531,
        /// <summary>
        /// 531 to 543 run without gaps, so StudioCommand_ZoomModel through StudioCommand_SelectAll
        /// are thirteen consecutive ids.
        /// </summary>
        StudioCommand_ZoomVariable = 532,
        StudioCommand_ZoomGlobalVariable = 533,
        StudioCommand_ZoomExternalVariable = 534,
        StudioCommand_ZoomResource = 535,
        StudioCommand_ZoomProperty = 536,
        StudioCommand_ZoomRecord = 537,
        StudioCommand_ZoomSubform = 538,
        StudioCommand_AddClassDefinition = 539,
        StudioCommand_DefaultWebGenerationSettings = 540,
        StudioCommand_Go = 541,
        StudioCommand_Project = 542,
        StudioCommand_SelectAll = 543,

        /// <summary>
        /// The text expression battery; 544 is ErrorListToolBar, so these start at 545.
        /// </summary>
        StudioCommand_GetTable = 545,
        /// <summary>
        /// 545 to 556 are consecutive, giving twelve ids from StudioCommand_GetTable to
        /// StudioCommand_PasteRight.
        /// </summary>
        StudioCommand_PasteInTextExp = 546,
        StudioCommand_PasteOutTextExp = 547,
        StudioCommand_PasteTextExp = 548,
        StudioCommand_GetHelp = 549,
        StudioCommand_PasteVar = 550,
        StudioCommand_PasteTask = 551,
        StudioCommand_PasteProgram = 552,
        StudioCommand_PasteFunction = 553,
        StudioCommand_PasteView = 554,
        StudioCommand_LookForDataSource = 555,
        StudioCommand_PasteRight = 556,

        /// <summary>
        /// The task tree window's commands, in the line commands' range.
        /// </summary>
        TaskEditorDoDefaultAction = 288,
        /// <summary>
        /// 288 to 303 gives sixteen ids, leaving 278 to 287 unused between DeleteLineRange and this
        /// block.
        /// </summary>
        TaskEditorOpenProperties = 289,
        TaskEditorDesignerView = 290,
        TaskEditorListingView = 291,
        TaskEditorOpenAsXml = 292,
        TaskEditorOpenAsXmlWithSchemaVersion = 293,
        TaskEditorOpenXrefNewPane = 294,
        TaskEditorResetWindowLayout = 295,
        TaskEditorExecuteCheckerTask = 296,
        TaskEditorClearCompilationWarnings = 297,
        TaskEditorChangeStatusToSpec = 298,
        TaskEditorChangeStatusToNeedsCoding = 299,
        TaskEditorChangeStatusToModified = 300,
        TaskEditorChangeStatusToTestOk = 301,
        TaskEditorChangeStatusToDone = 302,
        TaskEditorChangeStatusToProduction = 303,

        /// <summary>
        /// The task editor's dialogs and actions, after ShowComment (1588).
        /// </summary>
        DataSource = 1589,
        /// <summary>
        /// 1589 to 1598 continue directly after ShowComment and end before the window commands at
        /// 1600, leaving 1599 unused.
        /// </summary>
        Sort = 1590,
        Reindex = 1591,
        DataReload = 1592,
        RangeLocate = 1593,
        TaskProperties = 1594,
        Contracts = 1595,
        GenerateAPGOnTask = 1596,
        ShowExpressionEvaluator = 1597,
        ZoomInMenu = 1598,

        /// <summary>
        /// The task editor pane's window, find and record commands.
        /// </summary>
        VsCmdIDPROPERTIESWINDOW = 1600,
        /// <summary>
        /// 1600 to 1617 are consecutive; the names keep their VsCmdID prefix and capitals as
        /// written.
        /// </summary>
        VsCmdIDRECORDEDIT = 1601,
        VsCmdIDCASERECORDEDIT = 1602,
        VsCmdIDCASERECORDEDITNOWIZARD = 1603,
        VsCmdIDFIND = 1604,
        VsCmdIDFINDTASK = 1605,
        VsCmdIDREPLACE = 1606,
        VsCmdIDFIND_AND_REPLACE = 1607,
        VsCmdIDREFERENCEWINDOW = 1608,
        VsCmdIDFILTEREDREFERENCEWINDOW = 1609,
        VsCmdIDOTHERWINDOW = 1610,
        VsCmdIDTASKEDITORTREEWINDOW = 1611,
        VsCmdIDCHOSETASK = 1612,
        VsCmdIDDATAVIEWPICKER = 1613,
        VsCmdIDEXPREDIT = 1614,
        VsCmdIDIODEVICES = 1615,
        VsCmdIDGOTOUSEIOS = 1616,
        VsCmdIDGOTOUSETRIGGERS = 1617,

        /// <summary>
        /// The expression editor's lists and tools beside the ExpressionEditorGoTo ids.
        /// </summary>
        Functions = 1632,
        /// <summary>
        /// 1632 to 1643 are consecutive; Errors, Menus, LogicalNames, Forms and Variables at the
        /// end are second names for the 1568 to 1572 go-to ids, not members of this block.
        /// </summary>
        Events = 1633,
        Shortcuts = 1634,
        Rights = 1635,
        Controls = 1636,
        DataSources = 1637,
        Programs = 1638,
        OpenWideMode = 1639,
        WorkWithExpression = 1640,
        ValidateExpression = 1641,
        OperatorsList = 1642,
        Intellisense = 1643,

        /// <summary>
        /// The form designer's HTML generation, after GoToButtonEventHandler's run (1818 to 1821).
        /// </summary>
        GenerateHTMLAll = 1822,
        GenerateHTMLMetaData = 1823,

        /// <summary>
        /// The checker pane's last filter, after Help (8201).
        /// </summary>
        CheckerFilterSkippedCode = 8202,

        /// <summary>
        /// Commands that the engine runs as actions (MgAction).
        /// </summary>
        ShowTaskProperties = 2304,
        /// <summary>
        /// 2304 to 2315 and 2320 to 2328 form two runs, with 2316 to 2319 unused.
        /// </summary>
        ContinueTask = 2305,
        PreviewTable = 2306,
        RunTask = 2307,
        ChangeAutoPatternsActive = 2308,
        ViewModel = 2309,
        ViewFiles = 2310,
        ViewPrograms = 2311,
        ViewHelp = 2312,
        ViewFEOEntry = 2313,
        ViewMenu = 2314,
        ViewFEOComponents = 2315,

        /// <summary>
        /// The hybrid package's run, export and layout direction commands.
        /// </summary>
        ForceToRun = 2320,
        ForceToRunNoLog = 2321,
        ExportWeb = 2322,
        RightToLeftEnvironment = 2323,
        LeftToRightEnvironment = 2324,
        RightToLeftLanguage = 2325,
        LeftToRightLanguage = 2326,
        ProgramContext = 2327,
        HideEditor = 2328,

        /// <summary>
        /// The user toolbars, beside the designer's context menus (4464, 4480).
        /// </summary>
        User1 = 4352,
        /// <summary>
        /// User1 and User2 take 4352 and 4353, below the context menu ids 4448 to 4480.
        /// </summary>
        User2 = 4353,

        /// <summary>
        /// Other spellings that callers use for the commands above. They stand last, so that a
        /// lookup of the first field with a value finds the first spelling.
        /// </summary>
        StudioCommand_Zoom = Zoom,
        /// <summary>
        /// Help, ShowHelp and StudioCommand_Help all equal 8201; Enum.Parse accepts any of these
        /// spellings and yields the same value.
        /// </summary>
        StudioCommand_Help = Help,
        ShowHelp = Help,
        StudioCommand_Copy = Copy,
        /// <summary>
        /// Edit_Copy and StudioCommand_Copy both equal Copy (15), so comparing any two of them
        /// gives true.
        /// </summary>
        Edit_Copy = Copy,
        StudioCommand_Cut = Cut,
        Edit_Cut = Cut,
        StudioCommand_Paste = Paste,
        Edit_Paste = Paste,
        ContextMenu_Paste_As_Sibling = PasteAsSibling,
        ContextMenu_Paste_OverWrite = OverwriteSubtree,
        ContextMenu_Parent = CreateParent,
        ContextMenu_Subtask = CreateSubtask,
        StudioCommand_MobileDesignMode = MobileDesignMode,
        StudioCommand_ResetToolbox = ResetToolbox,
        StudioCommand_SelectAncestorForm = SelectAncestorForm,
        StudioCommand_AncestorFormGetList = AncestorFormGetList,
        StudioCommand_GetDefinition = GetDefinition,
        StudioCommand_Export = ExportDialog,
        StudioCommand_Import = ImportDialog,
        StudioCommand_CreateCabinet = CreateCabinetFile,
        /// <summary>
        /// CMD_IDEXTERNALCOMMAND keeps its spelling and equals ExternalCommand, 1026.
        /// </summary>
        CMD_IDEXTERNALCOMMAND = ExternalCommand,
        StudioCommand_ShowRecentWebGenerationLog = ShowRecentLog,
        StudioCommand_VerifyWebEnviroment = VerifyWebEnvironment,
        StudioCommand_WebGenerationSettings = WebApplicationSettings,
        StudioCommand_MobilePreview = MobileFormPreview,
        StudioCommand_ZoomVariablesPane = VariableToolbox,
        StudioCommand_ZoomModelPane = ModelToolbox,
        StudioCommand_StartChecker = CheckerPreviewPane,
        StudioCommand_StartCRF = CRFPreviewPane,
        StudioCommand_Models = GoToModels,
        StudioCommand_DataSources = GoToData,
        StudioCommand_Programs = GoToPrograms,
        StudioCommand_Helps = GoToHelp,
        StudioCommand_Rights = GoToRights,
        StudioCommand_Menus = GoToMenus,
        StudioCommand_CRR = GoToCRR,
        /// <summary>
        /// ZOrder, FitControlsSize, Link and UnLink are second names for the designer ids 1793,
        /// 1794, 1815 and 1816.
        /// </summary>
        ZOrder = ShowZOrder,
        FitControlsSize = FitControlSize,
        Link = LinkParent,
        UnLink = UnlinkParent,
        GotoObjectCommand = GotoObject,
        ReturnFromObjectCommand = ReturnFromObject,
        FitToFormCommand = FitToForm,
        Errors = ExpressionEditorGoToErrors,
        Menus = ExpressionEditorGoToMenus,
        LogicalNames = ExpressionEditorGoToLogicalNames,
        Forms = ExpressionEditorGoToForms,
        Variables = ExpressionEditorGoToVariables,
        /// <summary>
        /// CheckerFilterInfos and CheckerFilterWarnings equal 8200 and 8199;
        /// CheckerFilterSkippedCode (8202) is a member of its own, not an alias.
        /// </summary>
        CheckerFilterInfos = CheckerPanInformationFilter,
        CheckerFilterWarnings = CheckerPaneWarningsFilter,
	}
}
