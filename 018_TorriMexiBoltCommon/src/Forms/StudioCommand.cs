namespace TorriMex.Studio.Forms
{
	/// <summary>
	/// Values are explicit command IDs, so changing one breaks every binding that matches on that
	/// number.
	/// </summary>
	public enum StudioCommand
	{
		CreateLine = 257,
        DeleteLine = 258,
        /// <summary>
        /// The edit commands Delete, Cut, Copy, Paste, Undo and Redo use small IDs, not the
        /// 257-and-up range of the line commands.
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
        Zoom = 515,
        LoadComponent = 516,
        DotNetAliases = 517,
        ExportDialog = 769,
        ImportDialog = 770,
        CreateCabinetFile = 1025,
        ExternalCommand = 1026,
        GetDefinition = 518,

        /// <summary>
        /// The GoTo and Task navigation IDs come in runs with gaps; pick a new ID that no other
        /// member uses.
        /// </summary>
        GoToModels = 1283,
        GoToData = 1284,
        GoToPrograms = 1285,
        GoToHelp = 1286,
        GoToRights = 1287,
        GoToMenus = 1288,
        GoToCRR = 1289,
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
        /// The checker commands are not numbered in order: ExecuteNextChecker is 530, after
        /// ExecuteCheckerToEnd at 521.
        /// </summary>
        ExecuteChecker = 520,
        ExecuteNextChecker = 530,
        ExecuteCheckerToEnd = 521,
        ToggleExpressionMode = 522,
        RunCurrentProgram = 528,
        RunCurrentProject = 529,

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
        /// 39321 lies far outside every other range in this enum.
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

        /// <summary>
        /// These IDs also cover toolbars, context menus and filters, not only actions.
        /// </summary>
        ErrorListToolBar = 544,
        FormDesignerControlContextMenu = 4464,
        FormDesignerFormContextMenu = 4480,
        CheckerPaneErrorsFilter = 8198,
        CheckerPaneWarningsFilter = 8199,
        CheckerPanInformationFilter = 8200,
        Help = 8201,
        GenerateWebApplication = 8216,
        GenerateFormComponent = 8212,
        WebApplicationSettings = 8213,
        VerifyWebEnvironment = 8214,
        OpenInVisualCode = 8215,
        ShowRecentLog = 8217,
        GenerateControlsAccessor = 8218,
        Undo = 27,
        Redo = 28,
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
        /// Written in hex; 0x7888 is 30856 in decimal.
        /// </summary>
        FormEditorCancel = 0x7888,
	}
}
