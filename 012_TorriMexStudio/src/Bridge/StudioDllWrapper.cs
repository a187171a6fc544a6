using com.torrimex.util;
using TorriMex.Studio.Property;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace TorriMex.Studio.Bridge
{
    /// <summary>
    /// This is the single abstract entry point to the native engine. Callers reach it through
    /// Instance, which stays null until Initialize runs.
    /// </summary>
    public abstract class StudioDllWrapper
    {
        public const int COMPONENT_DESC_LEN = 512;
        public const int NAME_LEN_100 = 100;
        public const int NAME_LEN = 30;
        public const int MAX_TASKID_LEN = 30;
        public const int MAX_PATH = 260;
        public const int RIGHT_NAME_LEN = 30;
        public const int RIGHT_KEY_LEN = 10;
        /// <summary>
        /// This is MAX_PATH + 1 = 261. Fields sized FILE_NAME_SIZE + 1 therefore reserve 262 slots.
        /// </summary>
        public const int FILE_NAME_SIZE = 261;
        public const int MAX_CMT_LEN = 1000;

        public const int DB_STR_DESC_MAX = 31;
        public const int EVENT_STR_DESC_MAX = 31;
        public const int MAX_REMARK_TEXT_LEN = 128;
        public const int VAL_STRING_LEN = 500;

        /// <summary>
        /// EXP_INFIX_LEN is ten times this: 2049 × 10 = 20490.
        /// </summary>
        public const int EXP_PREFIX_LEN = 2049;
        public const int EXP_INFIX_LEN = 20490;
        public const int DB_STR_LONG_MAX = 512;

        // remark header/footer constants
        public const int MAX_REMARK_LENGTH = 550;

        public const int NAME_SIZE = 128;
        // max size for Route Path
        public const int ROUTE_PATH_LEN = 30;
        /// <summary>
        /// The + 1 is for the terminator, so a route path holds at most 30 characters.
        /// </summary>
        public const int ROUTE_PATH_SIZE = (ROUTE_PATH_LEN + 1);
        // max size for Route Parameter List
        public const int MAX_ROUTE_PARAM_LIST_LEN = 1000;
        public const int MAX_ROUTE_PARAM_LIST_SIZE = (MAX_ROUTE_PARAM_LIST_LEN + 1);

        // IF YOU ADD A NEW MESSAGE, ADD THE SAME ENUM TO BOTH C# AND C++ !!!!

        public static StudioDllWrapper Instance { get; private set; }

        /// <summary>
        /// Initializes with <paramref name="newInstance"/> as  <see cref="StudioDllWrapper.Instance"/>
        /// </summary>
        /// <param name="newInstance"></param>
        public static void Initialize(StudioDllWrapper newInstance)
        {
            if (Instance != null)
            {
                throw new InvalidOperationException("StudioDllWrapper was already initialized. Cannot initialize it again.");
            }

            Instance = newInstance;
        }

        protected StudioDllWrapper()
        {
        }

        #region Methods

        public abstract void CheckOutObject(string Comment, int ObjectType);
        public abstract void CheckInObject(string Comment, bool LeaveCheckedOut, int ObjectType);
        public abstract bool IsVersionControlSupport();
        public abstract bool IsObjectCheckedOut();
        public abstract bool SupportsCommentOnCheckOut();
        public abstract bool SupportsCommentOnCheckIn();
        public abstract bool OpenTree(int SecondaryObjectHandle, int SecondaryType, int ParentElementType, int ParentElementIsn);
        public abstract bool CloseTree(int ObjectHandle);
        public abstract bool InsertNode(int ObjectHandle, int index, bool isRoot);
        public abstract bool LeaveNode(int ObjectHandle, bool isRoot, bool freeHybridStudioTemporaryLoaded, IntPtr extraData);
        public abstract bool GetNodeData(int ObjectHandle, out IntPtr line);
        public abstract bool SetNodeData(int ObjectHandle, IntPtr line, IntPtr newVal);
        public abstract int GetChildrenCount(int ObjectHandle);
        public abstract bool CreateChildNode(int ObjectHandle, IntPtr parentNodeInfo, IntPtr defaultNodeValue, out IntPtr childNodeInfo);
        public abstract bool CreateParentNode(int ObjectHandle, IntPtr childNodeInfo, int childNodeHashCode, IntPtr defaultNodeValue, out IntPtr parentNodeInfo);
        public abstract bool DeleteNode(int ObjectHandle, IntPtr parentNodeInfo, int nodeIndexInParent);
        public abstract bool CopyNode(int ObjectHandle, IntPtr nodeInfo);
        public abstract bool CutNode(int ObjectHandle, IntPtr nodeInfo);
        public abstract bool IsInCutState(int ObjectHandle);
        public abstract void ResetIsInCutState(int ObjectHandle);
        public abstract bool PasteNode(int ObjectHandle, int pasteType, IntPtr nodeInfo, out IntPtr newRootPastedNode);
        public abstract bool IsCopyAllowed(int ObjectHandle, IntPtr nodeInfo, out IntPtr returnResult);
        public abstract bool IsCutAllowed(int ObjectHandle, IntPtr nodeInfo, out IntPtr returnResult);
        public abstract bool IsPasteAllowed(int ObjectHandle, IntPtr nodeInfo, int pasteType, out IntPtr returnResult);
        public abstract bool RefreshNodeData(int ObjectHandle, IntPtr NodeInfo, out IntPtr result);
        public abstract void SetExpressionEditorOpenOnFormEditor(bool val);
        public abstract void SetOnVisualStudioPickListDialog(bool set);
        public abstract void FocuseOnOldStudio();
        public abstract void PutActionToQueue(int action, int param);
        public abstract void SendMessageToOldStudio(int msg, int wParam, int lParam);
        public abstract void RestoreStateBeforeOpenFormDesigner(bool dropState);
        public abstract void getUnLimitedString(ref IntPtr str);
        public abstract void getLimitedString(StringBuilder str);
        public abstract void getInt(ref short str);
        public abstract string getUnicodeString();
        public abstract void TestMessageInfo(out IntPtr Result);
        /// <summary>
        /// Call this once before the other native operations. The out pointer receives a native
        /// service handle.
        /// </summary>
        public abstract bool StudioDllInit(string lpszCmdParam, out IntPtr iDotNetService);
        public abstract bool StudioDllInitThread();
        /// <summary>
        /// This pairs with StudioDllInit and releases what initialization set up.
        /// </summary>
        public abstract void StudioDllClean();
        public abstract bool CreateNewProject(string EdpFileName);
        /// <summary>
        /// Opening a project takes two steps. The result of phase 1 is passed into phase 2 as
        /// messageInfo, so phase 2 must not run without a matching phase 1.
        /// </summary>
        public abstract IntPtr OpenProjectPhase1(string EdpFileName);
        public abstract IntPtr OpenProjectPhase2(string EdpFileName, IntPtr messageInfo);
        public abstract void CloseProject();
        public abstract void LoadPrintAttributeCollection();
        public abstract void UpdateMobileDesignMode(bool active, bool shouldSaveToFile);
        public abstract IntPtr CheckVersionAndComponentLoaded(out bool isDefaultComponentLoaded);
        public abstract void StartMigration(bool shouldAddUserFuncComponent);
        public abstract bool Open(int ObjectHandle, int ObjectType);
        public abstract bool OpenSecondary(int SecondaryObjectHandle, int PrimaryType, int SecondaryType);
        public abstract bool OpenObjectInCollection(int hdl, int PrimaryType, int IsnObject);
        public abstract bool OpenAndLoadObjectInCollection(int PrimaryObjectHandle, int PrimaryType, int PrimaryIsn, out IntPtr Result);
        public abstract bool CloseAndUnLoadObjectInCollection(int ObjectHandle);
        public abstract void SetParentHandle(int childHandle, int newParentHandle);
        public abstract bool UnLoadObjectInCollection(int ObjectHandle);
        public abstract bool LoadObjectInCollection(int ObjectHandle, out IntPtr Result);
        /// <summary>
        /// Push and Pop work as a stack. Every PushCtlIndex must be followed by exactly one
        /// PopCtlIndex, or later calls see the wrong component index.
        /// </summary>
        public abstract void PushCtlIndex(int globalComponentIsn);
        public abstract void PopCtlIndex();
        public abstract bool Close(int ObjectHandle);
        public abstract bool Save(int ObjectHandle);
        /// <summary>
        /// StateSave takes a snapshot. StateRestore rolls back to it, and StateDrop discards it.
        /// Each snapshot should end in exactly one of restore or drop.
        /// </summary>
        public abstract void StateSave(int ObjectHandle, bool allTasks);
        public abstract void StateRestore(int ObjectHandle);
        public abstract void StateDrop(int ObjectHandle);
        public abstract bool StateIsModified(int ObjectHandle);
        public abstract bool TryToSaveFile(int ObjectHandle, out IntPtr pathToFile);
        public abstract void ShowOldColorsDialog(int windowHandle, int colType, ref IntPtr colorItem);
        public abstract bool ShowOldDialogForProperty(int windowHandle, int ObjectHandle, int isn, int propType);
        public abstract void GenerateProgram(APG_ITEM apg);
        public abstract void StopProgram();
        public abstract void RunProgram(int isn);
        public abstract void GenerateExecutionPropertiesForWebClient(string outputDirPath);
        public abstract void SetMobileDefaultFormSize(int ObjectHandle, int formIsn);
        public abstract void UpdateHybridStudioDummyWindow(int ObjectHandle, int dspIsn);
        public abstract int CreateControl(int ObjectHandle, int controlType, ControlSubType controlSubType, int afterIsn, int parentIsn, int x, int y, int width, int height, byte layer, bool isTableHeaderChild, COMPLEX_ISN model);
        public abstract int DeleteControl(int ObjectHandle, int controlIsn);
        /// <summary>
        /// controlIsns points at controlCount ISNs. A count of zero passes no controls.
        /// </summary>
        public abstract int DeleteControls(int objectHandle, IntPtr controlIsns, int controlCount);
        public abstract int AddColumn(int ObjectHandle, int layer, IntPtr name, int initialWidth);
        public abstract void CreateRowEditingButtons(int ObjectHandle);
        /// <summary>
        /// childIsns and childCount describe the same native array, so the count must match the
        /// number of entries.
        /// </summary>
        public abstract void AttachControls(int ObjectHandle, int parentIsn, IntPtr childIsns, int childCount, int layer, bool considerAsTableHeaderChild);
        /// <summary>
        /// childIsns and locations are parallel arrays, each holding count entries.
        /// </summary>
        public abstract void AddControlsInContainer(int ObjectHandle, int parentIsn, int layer, IntPtr childIsns, IntPtr locations, int count);
        public abstract void DetachControls(int ObjectHandle, IntPtr childIsns, int childCount);
        public abstract void ChangeControlZOrder(int ObjectHandle, int childIsn, int newOrder);
        public abstract void FitControlsSize(int ObjectHandle, IntPtr controls, int count, bool fromFitControlSizeMenu);
        /// <summary>
        /// The returned handle is the clipboard data used later by PasteControls and
        /// CanPasteControls.
        /// </summary>
        public abstract IntPtr CopyControls(int ObjectHandle, IntPtr controls, int count, out IntPtr Result);
        public abstract bool PasteControls(int ObjectHandle, IntPtr dataHandle, int xy, int containerIsn, int layer, out IntPtr Result);
        public abstract bool CanPasteControls(int ObjectHandle, IntPtr dataHandle);
        public abstract void SaveUndoData(int ObjectHandle, IntPtr controls, int count);
        /// <summary>
        /// controls receives the ISNs affected by the undo or redo. The return value is their
        /// count.
        /// </summary>
        public abstract int DoUndoRedo(int ObjectHandle, UndoRedoAction action, out IntPtr controls);
        public abstract int CreateNewControlForVariable(int objectHandle, int x, int y, IntPtr variableInfo, int parentIsn, int modelType, ControlSubType controlSubType, bool isShiftKeyPressed, byte layer, out IntPtr controlIsnArrayPtr, bool createAsTableHeaderChild);
        public abstract int GetViewFieldIndex(int objHandle, int nodeIsn);
        public abstract void ExecuteIncludeInView(int objHandle, int nodeIsn);
        public abstract void ExecuteExcludeFromView(int objHandle, int nodeIsn);
        public abstract void DbhInit();
        public abstract void DbhCleanUp();
        public abstract void OnEnterDbColumns(int objHandle);
        public abstract void OnLeaveDbColumns(int objHandle);
        public abstract void OnDbhSelectedIndexChanged(int objectHandle, int DbhIsn);
        public abstract void OnDbhSelectionChanged(int objectHandle, int DbhIsn);
        public abstract void OnEnterDbIndexes(int objHandle);
        public abstract void OnLeaveDbIndexes(int objHandle);
        public abstract void OnEnterDbForeignKeys(int objHandle);
        public abstract void OnLeaveDbForeignKeys(int objHandle);
        public abstract void DbhColumnsStorageCheck(int objectHandle, int objectIsn, int fldStorage, int fldLength, out IntPtr messageInfo);
        public abstract void OnDbhFldModelChangeSynchronizePropertiesToFld(int objectHandle, int objectIsn);
        public abstract void SynchronizePropertiesToFld(int objectHandle, int objectIsn, int propType);
        public abstract bool Reload(int ObjectHandle, bool partial, out IntPtr Result);
        public abstract bool Hybrid_CRF_SearchTextInStr([MarshalAs(UnmanagedType.LPWStr)] string str, [MarshalAs(UnmanagedType.LPWStr)] string str2Search, out int offeset, out int len);
        public abstract void Hybrid_CRF_Error(int errorMsg, int replaceStatus);
        public abstract void Hybrid_OnAfterReplace(int replaceStatus);
        public abstract void Hybrid_CRF_ReplaceVarSet(int crfOpeationStatus);
        public abstract int GetCount(int ObjectHandle);
        public abstract void ReInitSpecificDataInDll(int ObjectHandle);
        public abstract int GetKeys(int ObjectHandle, out IntPtr keys);
        public abstract bool GetLine(int ObjectHandle, int isn, out IntPtr line);
        public abstract int GetLines(int ObjectHandle, out IntPtr lines);
        public abstract bool GetData(int ObjectHandle, out IntPtr line);
        public abstract int DeleteLine(int ObjectHandle, int Isn, out IntPtr ReturnResult);
        public abstract int CreateLine(int ObjectHandle, int AfterIsn, int inHeaderIsn);
        public abstract int GoToObject(int ObjectHandle, int isn);
        public abstract int GethWndChildOfIntegrationPane(int ObjectHandle);
        public abstract void SetDummyhWndChildOfIntegrationPane(int ObjectHandle, int dummyHwnd);
        public abstract void SetIntegrationPaneOnVSWindow(bool onVS);
        public abstract void PrepareOpenIntegrationPanes(int ObjectHandle);
        public abstract string GetCaptionOfIntegrationPane(int ObjectHandle);
        public abstract void DeactivateIntegrationPane(int ObjectHandle);
        public abstract void ActivateIntegrationPane(int ObjectHandle);
        public abstract void ExecuteAPG(int ObjectHandle, int formIsn);
        public abstract void ExecuteMagicSizeStatus();
        public abstract bool IsIntegrationPaneVisible(int ObjectHandle);
        public abstract void DeactivateAllIntegrationPanes();
        public abstract void CreateNewSubTask(int ObjectHandle, int afterTaskIndex, int ditIsn, int dspIsn, int dspTaskIsn);
        public abstract int CreateSpecialObject(int ObjectHandle, IntPtr extraData);
        public abstract void ExecuteGotoObjectCommand(IntPtr extraData, int formIsn, int ditIsn);
        public abstract bool IsGotoObjectCommandEnable();
        public abstract bool IsReturnFromObjectCommandEnable();
        public abstract void ExecuteReturnFromObjectCommand();
        public abstract int CreateEventArgument(int breakIsn);
        public abstract void HasBeenModified(int ObjectHandle, bool isMod);
        /// <summary>
        /// Ok keeps the edited line. ReloadFromDll tells the caller to refetch the line from native
        /// code, not to keep its own copy.
        /// </summary>
        public abstract ReturnValue UpdateLine(int ObjectHandle, ref IntPtr line, out IntPtr ReturnResult);
        public abstract bool OpenChildCollection(int parentHandle, int childHandle, int parentIsn, int childType, out IntPtr returnResult);
        public abstract void HandlePropertyChanged(int ObjectHandle, ref IntPtr line, ref IntPtr newValue, ref IntPtr oldValue, string propName, out IntPtr returnResult);
        public abstract void CancelProgressBarOperation(bool cancelOperation);
        public abstract void Export(char ExportType, string FileName, int RangeFrom, int RangeTo, bool WithModel, out IntPtr ReturnResult);
        public abstract void Import(string ImportFileName, out IntPtr returnResult);
        /// <summary>
        /// Native code receives raw function pointers. The delegates behind them must stay
        /// referenced on the managed side until UnRegisterCallbacks runs, or the garbage collector
        /// can free them while native code still calls them.
        /// </summary>
        public abstract void RegisterCallbacks(CallbackType callbackType, int callbackCnt, IntPtr callbackPtrsArray);
        public abstract void UnRegisterCallbacks(CallbackType callbackType);
        public abstract bool TranslateStringWithLogicalNames(string OrgString, StringBuilder ResultString);
        public abstract bool TranslateStringWithLanguage(IntPtr OrgString, out IntPtr ResultString);
        public abstract void PictureToPic(char attr, IntPtr picture, IntPtr pic, IntPtr sample, int sampleSize, bool disableMask);
        public abstract void PicToPicture(char attr, IntPtr picture, IntPtr pic, IntPtr sample);
        public abstract bool CreateCabinetFile(string FileName);
        public abstract void MoveItemToFolder(int hdl, int ItemIsn, int FolderIsn);
        public abstract void PerformLogicHeaderAction(int handle, ref IntPtr line, LogicHeaderAction logicHeaderAction);
        /// <summary>
        /// lineManipulationRange points at lineManipulationRangeCount LINE_MANIPULATION_RANGE
        /// records.
        /// </summary>
        public abstract int LineManipulation(int ObjectHandle, int lineManipulationType, IntPtr afterElementIsn, int inHeaderIsn, IntPtr lineManipulationRange, int lineManipulationRangeCount);
        public abstract void PerformDataCollectionAction(DataCollectionAction action, int objectHandle, ref IntPtr extraData, out IntPtr returnResult);
        public abstract bool ReloadXmlDefinition(int dbhIsn, bool replaceRelatedViews);
        public abstract bool OpenHelpWindow(int ObjectHandle, int isn, int propId, bool isPickList, IntPtr currentText);
        public abstract int Hybrid_GetReplaceIndex();
        public abstract void OpenDirectHelpWindow(int HelpWindowId, bool isPickList, int itemId);
        public abstract bool UnLoadProgramFromTASKINFOPTR(int ObjectHandle);
        public abstract bool LoadProgramToTASKINFOPTRAndCache(int ObjectHandle);
        public abstract void ChangeAutomaticZOrTabOrder(int objectHandle);
        public abstract bool IsDotNetTypeAssignable(IntPtr mgAttrItemTo, IntPtr mgAttrItemFrom);
        public abstract IntPtr GetDotNetMemberType(IntPtr objectType, IntPtr memberName);
        /// <summary>
        /// These pass native string pointers in both directions. The caller allocates the
        /// arguments, and the returned pointers come from native code.
        /// </summary>
        public abstract bool IsDotNetTypeControl(IntPtr typeName);
        public abstract void ParseExpressionText(IntPtr str, out IntPtr result);
        public abstract int FindExistingExpression(int ObjectHandle, [MarshalAs(UnmanagedType.LPWStr)] string str);
        public abstract void SetCurrentTaskAsActive(int ObjectHandle);
        public abstract void GetAutoCompletionList(IntPtr str, out IntPtr result);
        public abstract IntPtr GetFunctionSignatureText(IntPtr str);
        public abstract IntPtr GetRtfFromText(int ObjectHandle, IntPtr str);
        public abstract IntPtr GetFunctionGroups();
        public abstract IntPtr GetFunctionDetails();
        public abstract int GetHandlingInfoState();
        public abstract void ReorderControls(int ObjectHandle);
        public abstract void FindMagicObject(int ObjectHandle, int isn);
        public abstract void SetIsTaskNotEmpty(int ObjectHandle);
        public abstract IntPtr GetInternalEventsParameters(int eventCode);
        public abstract void ExecuteFitToFormCommand(int objecthanlde, int isn);
        public abstract int GetVariableLines(int ObjectHandle, out IntPtr result);
        public abstract void UpdateSameClassForm(int propertiesParentHandle, int isn);
        public abstract void GetExpandedFormat(int objectHandle, int controlIsn, IntPtr picture);
        public abstract long GetLocalDefValLong(int modelType, int propType);
        public abstract void ShowRecentWebGenerationLog();

        public abstract IValidation Validation { get; }

        #endregion Methods

        #region OnDllToXamlWhenStudioIsClosingCallback

        /// <summary>
        /// Native code calls these delegates through registered pointers. Their signatures must
        /// match the native callback types exactly.
        /// </summary>
        public delegate void ActivateVSWindow();
        public delegate void ClearAndRefreshCurrentPropListCallback();
        public delegate void ClearProgramDataCallback(Int32 programIsn, bool onlySyncData);
        public delegate void CloseConnectionsToStudioCallback();
        public delegate bool CloseCustomPropertiesEditorCallback();
        public delegate bool CloseExpressionEditorCallback();
        public delegate void CloseIntegrationDialogWindowCallback();
        public delegate void CloseProgramCallback(Int32 programIsn);
        public delegate void CloseProjectCallback();
        public delegate void CloseStudioCallback();
        public delegate bool CloseTaskEditorCallback(bool displayConfirmationBox);
        // These enums are using inside the CallWEB .
        // Values must not be changed.
        public enum ControlSubType
        {
            None = 0,
            Group = 1,
            Label = 2,
            RichText = 3,
            HyperTextButton = 4,
            FrameSet = 5,
            FrameSubform = 6,
            Ellipse = 7,
            Rectangle = 8,
            Shape = 9,

            /// <summary>
            /// Other spellings that callers use for the subtypes above.
            /// </summary>
            Text = Label,
            Web = RichText,
            LINK_BUTTON = HyperTextButton,
        }

        /// <summary>
        /// These enums are duplicated in UpdateRightsTask.h and should be kept in sync.
        /// </summary>
        public enum DataCollectionAction
        {
            GetDefinition                   =  0,

            CurrentDataSourceGetDefinition  =  1,
            FldRangeUpdate                  =  2,
        }

        /// <summary>
        /// selectedProgramsISN points at selectedProgramsCount program ISNs.
        /// </summary>
        public delegate bool DeleteSmartUXMetadata(IntPtr selectedProgramsISN, int selectedProgramsCount, int generationOperation);
        public delegate void DeleteTaskChildObject(Int32 subCollectionType, Int32 prgIsn, Int32 tskIsn, Int32 componentGlobalIsn, Int32 itemIsn);
        public delegate void DisplayMessageOnStatusBarCallback([MarshalAs(UnmanagedType.LPWStr)] string message);


        /// <summary>
        /// This is a plain struct with no CharSet, so the char fields marshal as one ANSI byte
        /// each. The read-only pointers are filled by native code.
        /// </summary>
        public struct ENV_DBASE_ITEM
        {
            public int	isn;
            public IntPtr   name;
            public char	dbmsType;
            public IntPtr dbName;
            public char	dataType;
            public IntPtr location;
            public IntPtr dbServer;
            public IntPtr  lockFilePath;
            public IntPtr userName;
            public IntPtr userPassword;
            public IntPtr dbInfo;           // read-only
            public IntPtr hint;         // read-only
            public IntPtr connect;          // read-only
            public uint	arraySize;
            public IntPtr	xmlTempDataSourceName;
        }
        /// <summary>
        /// Handles the navigation from the references of a Magic object found.
        /// </summary>
        public delegate void ExecuteNavigationCallback();


        /// <summary>
        /// keyLenMask is one ANSI byte after a 2-byte short.
        /// </summary>
        public struct FM_STORAGE
        {
            public short keyLenMax;
            public char KeyLenMask;
        }

        public delegate void GenerateConfigFile();
        public delegate bool GenerateSmartUXPrerequisites(IntPtr selectedProgramsISN, int selectedProgramsCount, int GenerationOperation);
        /// <summary>
        /// In Visual Studio integration, this method being used to call
        /// WebGenerationOperations:: GenerateWebApplication(std::vector<int> selectedProgramsList)
        /// Other integration projects has their own version of this method.
        /// </summary>
        public delegate void GenerateWebApplicationCallback(IntPtr selectedProgramsISN, int selectedProgramsCount);
        public delegate bool GenerateWebFormComponentCallback(int programIsn, int parkedTaskIsn, IntPtr taskIsn, IntPtr formIsn, int formsCount, bool needToSyncData, bool generateControlsAccessorOnly);
        public delegate String GetDefaultWebThemeCallback();
        /// <summary>
        /// searchText and replaceText are passed as wide strings. len belongs with searchText.
        /// </summary>
        public delegate int HandleCrfOperationCallback(int oparation, bool replaceAll, bool ReplConfirm, bool MvcsCheckOutObj,
                                                            [MarshalAs(UnmanagedType.LPWStr)] string searchText, int len, [MarshalAs(UnmanagedType.LPWStr)] string replaceText);
        public delegate void HybridStudioIsLoaded();

        public interface IValidation
        {
            IntPtr ExpCompatible(int ObjectHandle, int isn, IntPtr mgAttrItem);
            char ExpAttr(int ObjectHandle, int expressionIndex, out IntPtr result);
            bool CheckCallProgram(int isn);
            void ChkExpRTFResult(int ObjectHandle, int expIdx, int isRTFEdit, int caseAllowed, IntPtr mgAttrItem, out IntPtr result);
            bool ExpMustExecOnClient(int ObjectHandle, int expressionIsn);

            void CheckerInitialize(int ObjectHandle);
            void CheckerTerminate(int ObjectHandle);
            int GetUnusedExpressionIndices(int ObjectHandle, out IntPtr unusedExpIndicesPtr);
        }

        public delegate void InsertTaskChildObject(Int32 subCollectionType, Int32 prgIsn, Int32 tskIsn, Int32 componentGlobalIsn, Int32 itemIsn, Int32 afterItemIsn);
        /// <summary>
        /// This method marks the specified collection invalid, so it will lazy load when needed.
        /// </summary>
        public delegate void InvalidateCollection(Int32 collectionType, Int32 subCollectionType);
        /// <summary>
        /// This method marks the specified item in the specified collection invalid, so it will lazy load when needed.
        /// </summary>
        public delegate void InvalidateItem(Int32 collectionType, Int32 isn);
        /// <summary>
        /// This method marks the specified <paramref name="subCollectionType"/> collection of child-object invalid for the specified program-task-component combination, so it will lazy load when needed.
        /// </summary>
        public delegate void InvalidateTaskChildObject(Int32 subCollectionType, Int32 prgIsn, Int32 tskIsn, Int32 componentGlobalIsn, Int32 itemIsn);
        /// <summary>
        /// This method marks the specified <paramref name="subCollectionType"/> collection of child-object invalid for the specified program-task-component combination, so it will lazy load when needed.
        /// </summary>
        /// <param name="subCollectionType"> SubCollection type</param>
        public delegate void InvalidateTaskCollection (Int32 subCollectionType, Int32 prgIsn, Int32 tskIsn, Int32 componentGlobalIsn);

        public delegate bool IsFormOpenedCallback(Int32 programIsn, Int32 taskIsn, Int32 FormIsn);
        public delegate bool IsModalWindowOpenCallback(bool checkValidation);
        public delegate bool IsProgramOpenedCallback(Int32 programIsn);

        public struct MASK_ITEM
        {
            public uint	mask;
        }

        /// <summary>
        /// Represents the different result codes that may be sent back to the client.
        /// If a new value is added here, please do the same in tgmessages.h under ERROR_MESSAGE.
        /// </summary>
        [TypeConverter(typeof(LocalizationEnumConverter))]
        public enum MESSAGE_CODE
        {
            CODE_SUCCESS, // 0
            [DisplayString(ResourceKey = "STR_DBHTAB_EXTERNAL_USE_s")]
            CODE_DBHTAB_EXTERNAL_USE,//1
            [DisplayString(ResourceKey = "ErrorTestString_s")]
            CODE_TESTFORMAT, // 2
            [DisplayString(ResourceKey = "STR_MAIN_PRG_DELETE_s")]
            CODE_MAINPRG_DELETE, // 3
            [DisplayString(ResourceKey = "STR_DN_LOAD_FAILED_s")]
            CODE_DN_LOAD_FAILED, // 4
            [DisplayString(ResourceKey = "STR_DN_ALREADY_LOADED_s")]
            CODE_DN_ALREADY_LOADED, // 5
            [DisplayString(ResourceKey = "STR_DN_SELDANEX_FAIL_s")]
            CODE_DN_SELDANEX_FAIL, // 6
            [DisplayString(ResourceKey = "STR_DN_EXCEPTION_s")]
            CODE_DN_EXCEPTION, // 7
            [DisplayString(ResourceKey = "STR_GARTANIACOMP_LOAD_FAILED_s")]
            CODE_GARTANIACOMP_LOAD_FAILED, // 8
            [DisplayString(ResourceKey = "STR_GARTANIACOMP_BUILD_OLDER_VERSION_s")]
            CODE_GARTANIACOMP_BUILD_OLDER_VERSION, // 9
            /// <summary>
            /// This has no DisplayString, so it has no localized text lookup through the converter.
            /// </summary>
            CODE_UNIPAASCOMP_NOT_LOADED, // 10
            [DisplayString(ResourceKey = "APGPRG_STR_MAINFILE_s")]
            CODE_APGPRG_STR_MAINFILE, // 11
            [DisplayString(ResourceKey = "FLWTAB_STR_NO_JOIN_FOR_XML_s")]
            CODE_FLWTAB_STR_NO_JOIN_FOR_XML, // 12
            [DisplayString(ResourceKey = "FLWTAB_STR_ERR_NO_XML_IN_BROWSER_s")]
            CODE_FLWTAB_STR_ERR_NO_XML_IN_BROWSER, // 13
            EXPORT_STR_FILE_ERROR,		//14
            EXPORT_STR_ERR_DST,			//15
            EXPORT_PROGRESSBAR_PROGRAM,	//16
            EXPORT_PROGRESSBAR_APPLICATIONPROP,//17
            EXPORT_PROGRESSBAR_MODELS,	//18
            EXPORT_PROGRESSBAR_DATA,	//19
            EXPORT_PROGRESSBAR_HELP,	//20
            EXPORT_PROGRESSBAR_RIGHTS,	//21
            EXPORT_PROGRESSBAR_COMPONENT,//22
            EXPORT_PROGRESSBAR_MENU,	//23
            IMPORT_PROGRESSBAR_PROGRAM,	//24
            IMPORT_PROGRESSBAR_APPLICATIONPROP,//25
            IMPORT_PROGRESSBAR_MODELS,	//26
            IMPORT_PROGRESSBAR_DATA,	//27
            IMPORT_PROGRESSBAR_HELP,	//28
            IMPORT_PROGRESSBAR_RIGHTS,	//29
            IMPORT_PROGRESSBAR_COMPONENT,//30
            IMPORT_PROGRESSBAR_MENU,	//31
            CREATE_CABINET_DESCRIPTION,	//32
            EXPRESSION_PARSING_ERROR, //33
            TASKRULE_ERR_LOGIC_UNIT_DUPLICATE, //34
            [DisplayString(ResourceKey = "ErrorFormClassChange_s")]
            CODE_DSPTAB_ERR_STR_TEXT_CLASS,//35
            [DisplayString(ResourceKey = "DitdefStrErrNoNewTagsInHtmlFrom_s")]
            DITDEF_STR_ERR_NO_NEW_TAGS_IN_HTML_FORM, //36
            [DisplayString(ResourceKey = "DitDefErrorNoTagsInHtmlForm_s")]
            DITDEF_STR_ERROR_NO_TAGS_IN_FORM,//37
            MIGRATION_PROGRESSBAR_TEXT, // 38
            /// <summary>
            /// These take 39, 40 and 41 implicitly, which matches the 42 written beside the next
            /// member.
            /// </summary>
            MIGRATION_ERR,
            MIGRATION_REQUIRED,
            COMPONENT_ERR,
            ERR_DISCOVERY_VERSION_NOT_SUPPORT_VERSION_CONTROL_PROJECT,//42
            NEW_APPLICATION_ERR_SET_CABINET_NAME, //43

            /// <summary>
            /// These continue the implicit sequence: 44 and 45.
            /// </summary>
            ENVCTL_STR_ERR_NO_WORKING_FOLDER, // user should be able to see error from the message box
            ENVCTL_STR_ERR_NO_PROJECT_NAME,	  // user should be able to see error from the message box


            // errors with no matching message from unipaas dll
            ERR_MAINMNU_CANNOT_OPEN = -1,
            ERR_MAINMNU_STR_OPEN = 1147,
            ERR_MAINMNU_NO_REGISTRATION = 1157,
            ERR_MAINMNU_NO_RIGHT = 1161,
            ERR_MAINMNU_READ_OBJECT = 1165,
            ERR_MAINMNU_FAILED_TO_CREATE_SOURCE = 1179,
            ERR_MAINMNU_NO_VERSION_CONTROL_CONNECT = 1180,
            ERR_LM_CHECKOUT = 1188,
            ERR_CTLINFO_STR_PROTECTION_DEVICE_NOT_ATTACHED = 2723,
            ERR_FAILED_CREATE_STUDIO_LOCK = 3407,
            ERR_MAINMNU_APPLICATION_CORRUPTED = 5150,

            ERR_SRCMGR_INVALID_WORKING_FOLDER = 5199,
            ERR_APPICATION_INVALID_PROJECT_FILE = 5467,
            ERR_APPICATION_EDPFILE_IS_NOT_EXIST = 5473,
            ERR_EXPRESS_VERSION_SOURCE_CONTROL = 5802,
            ERR_APPLICATION_OLD_VERSION = 6549,
            ERR_APPICATION_INCOMPATIBLE_PROJECT_VERSION = 6553,

            // End of Enums originally in tgmessages.h under ERROR_MESSAGE.
            #region MessageInfos
            StrErrMix = 10001,
            ExptabErrCndrangeNotAllowed,
            ChkErrIllegalClientServerExp,
            ExptabErrMissExp,
            FlwtabStrJoinLocVir,
            DitdefStrErrTbl,
            ChkWarnFormNameIsBlank,
            ChkDbhRcmndXml2,
            DbtabErrShrCnflct,
            DbhtabStrNoDb,
            FldtabStrNoRbLabel,

            FldtabStrNoRbRng,
            ChkErrXmlBadLocateIndex,
            FldtabDefaultNullNotAlw,
            FldtabStrBadSliderStep,
            FldtabStrUniqueidFldLen,
            FldtabStrDupRbLabel,
            FldtabStrDupRbRng,
            FldtabDefaultTooBig,
            FldtabNullValTooBig,
            FldtabStrBadRbRng,

            FldtabStrBadSliderRng,
            FldtabStrPicSize,
            FldtabStrBadRbLabel,
            ModeltabStrInappropriateModel,
            DbtabErrOpenModeCnflct,
            HyperErrNotValidUrl,
            PrgtabErrStrPublic,
            FlwtabStrErrIUpd,
            FlwtabStrErrRcNoProgram,
            FlwtabStrNoJavaHtmlPrt,

            BrktabErrSelopInControlhand,
            BrktabStrErrNomodeBlob,
            BrktabStrErrBatchControl,
            BrktabStrErrNoVarToCtrl,
            BrktabStrErrFormBig,
            BrktabStrErrBrkLevel,
            BrktabStrGrpBatchTask,
            TaskruleErrRmNotSupported,
            BrktabStrErrNoControl,
            BrktabStrHandlerErr,

            ExptabErrCallprogNotAppear,
            ExptabErrLiteralVal,
            ExptabErrRight,
            ExptabStrErrExpNotused,
            DsptabSubmitWithNoLink,
            DitdefStrNoActivexClass,
            DitdefStrErrVarExp,
            DitdefStrErrColor,
            DitdefStrErrMultimarking,
            DitdefStrErrBlobColSort,

            DitdefStrErrImageColSort,
            DitdefStrErrTblColSort,
            DitdefStrErrVarColSort,
            DitdefStrErrFont,
            DitdefStrErrFramePrg,
            DitdefStrErrIllegalEnableExp,
            DitdefStrErrNoimgData,
            DitdefStrErrNoimg,
            DitdefStrErrAct,
            DitdefStrErrHlp,

            DitdefStrErrMustprom,
            DitdefStrErrMusttip,
            DitdefStrErrNoprompt,
            DitdefStrErrNopush,
            DitdefStrErrNosound,
            DitdefStrErrNeedHyper,
            DitdefStrErrNoUrl,
            DitdefStrErrDupvar,
            DitdefStrErrVar,
            DitdefStrErrVarnameUsed,

            DitdefStrErrVarExists,
            DitdefStrErrDifferentTable,
            DitdefStrErrIllegalExp,
            ChkHdrWrnCloseWin,
            HyperErrNotValidCtrl,
            DatcntStrNoExp,
            DatcntStrNoRngFld,
            ArgTabWarnParamMiscount,
            ArgTabInvalidTypes,
            IoftabErrOnlyOneRequester,

            IoftabErrPrinterNotDefined,
            IoftabErrRequesterNotAllowed,
            IoftabStrBadCopies,
            DitdefStrErrHtmlStyle,
            BrktabStrErrFormInput,
            DitdefStrErrIllegalOnlineExp,
            DitdefStrChkFilenameNotavailable,
            ExptabStrErrWarnParam,
            SqlFormDbErr,
            ComplistImmNoMainPrg,

            TskrStrWarTooManyParams,
            StrErrControlChangeForBrowser,
            ChkErrIllegalExpTskPrefix,
            BrktabErrVarioWrtErr,
            BrktabErrVarioReadErr,
            DitdefErrNotAllowDrag,
            DitdefErrNotAllowDrop,
            DitdefStrErrIllegalExpDit,
            FlwStrWarnBlockLoop,
            TskhdrStrErrPosRngOnTree,

            ChkFlwCallFrameErr,
            BrktabStrErrEventMissingExp,
            BrktabStrErrCtrlNotApplicable,
            FlwtabWarnSyncInPhysical,
            RbStrNoItemslst,
            DitdefStrErrPushHandler,
            SqlFormInpargsErr,
            DbtabStrErrNoBlobNoExp,
            DitdefStrWrnImgIdxsWithoutFile,
            DitdefStrWrnFillInLine,

            DitdefStrErrWindowType1,
            DitdefStrErrWindowType2,
            DitdefStrErr,
            FlwtabStrNoJoinForXml,
            DitdefStrWrn3StatesWithoutAllowNull,
            DitdefStrRaiseAtWarning,
            DitdefStrWrnRlMultilineTab,
            DitdefStrErrWindowType3,
            FlwtabStrErrVerifyRevert,
            DspErrDefaultBtnNotFound,

            ChkWarnBadRetRefName,
            ChkWarnFormTypeIsNotSuported,
            ChkLnkCacheWithSrvrSideExp,
            ChkLnkCacheWithSrvrSideVee,
            ChkLnkCacheWithSrvrSideRet,
            ChkLnkCacheColWithRngExp,
            ChkLnkCacheVirWithRngLocExp,
            ChkLnkCacheWithNonQueryMode,
            ChkLnkCacheWithExpOnRngLocWin,
            ChkHdrWrnInitMode,

            ChkHdrWrnRetValue,
            ChkDbStrWrnShareMode,
            ChkErrDecltblAlreadyUsed,
            ChkErrOlsubformInRm,
            StrErrPrgNotExternal,
            RcPrgFontNotSupportInDotnet,
            RcPrgFontNotSupportOrientation,
            ModeltabStrDeleteModel,
            VecErrNoActualCellModel,
            VecErrRecursiveCellModel,

            VecErrCellBadPic,
            MnuStrErrWrngVar,
            MnuChkErrRefWrong,
            DbhtabStrNoKeyForUnique,
            DbhtabStrNoKeyForDefault,
            DbhtabStrEmptyDbname,
            DbhtabStrFldCnt,
            DbhtabStrKeyCnt,
            DbhtabStrLongRec,
            DbhtabStrNoKey,

            DbhtabStrNoKeyForVarlen,
            DbhtabStrNoblobmemo,
            DbhtabStrNonuniPos,
            DbhtabStrOnlyBlobs,
            DbhtabStrSegCnt,
            DbhtabStrTooLongDbname,
            DbhtabStrTooManyBlobs,
            DbhtabStrZeroRec,
            DbhtabStrNoDatabase,
            KeytabStrDupDbidx,

            KeytabStrDupKey,
            KeytabStrFrstUnique,
            KeytabStrBadParam,
            KeytabStrEmptyDbname,
            KeytabStrMultiCluster,
            KeytabStrNoSegs,
            KeytabStrSegCnt,
            KeytabStrTooLongDbname,
            SegtabStrFldStr,
            SegtabStrDupSeg,

            SegtabStrBad,
            SegtabStrFld,
            SegtabStrLong,
            SegtabStrMemo,
            SegtabStrMustContig,
            SegtabStrNulNotAllow,
            SegtabStrNullInPrimary,
            SegtabStrPrimaryMod,
            SegtabStrSegFldLen,
            ForkeyTabStrBad,

            ForkeySegtabStrBad,
            ForkeyStrDupKey,
            StrErrRngNotMatchAttribute,
            ForkeyStrInvalidKey,
            FldtabStrDatetimePairErr,
            ForkeyStrMustSegment,
            ForkeyStrBlankString,
            SegtabStrDatetimeBad,
            ForkeyStrReferredKeyUnique,
            ForkeyStrSegCntMismatch,

            ForkeyStrTypeMismatch,
            FldtabStrBadPic,
            FldtabStrEmptyDbname,
            FldtabStrTooLongDbname,
            FldtabStrLenZero,
            FldtabStrFldNulNotAllow,
            FldtabStrMulMemo,
            FldtabStrDupDbname,
            FldtabNulNotAllow,
            FldtabStrBadLen,

            FldtabStrBadLen18,
            FldtabStrBadParam,
            FldtabStrErrDiffUpdate,
            FldtabStrSize,
            DbhtabStrErrConvertDatabase,
            ForkeyStrDatetimeBad,
            DbhtabStrExecuteConvert,
            VecErrNoCellModel,
            DbhtabStrTooManyMemos,
            VecErrNoRealVector,

            SegtabStrFldUnicode,
            ChkErrUnicodeKeyNotAllowed,
            ChkErrUnicodeFldNotAllowed,
            DbhtabStrErrNoDbSourcename,
            DbhtabStrNoTempDatabase,
            ForkeyStrDatetimePairErr,
            ChkErrXmlTblNoView,
            DbhtabStrTooLongXmlname,
            RbStrNoLabel,
            RbStrNoRng,

            RbStrDupLabel,
            RbStrDupRng,
            RbStrBadRng,
            SldStrBadRng,
            SldStrBadStep,
            SldStrNoRng,
            PrgtabStrErrInitExp,
            PrgtabStrErrSort,
            StrPrgDbErr,
            TskhdrStrErrJoinResident,

            TskhdrStrErrJoinSql,
            TskhdrStrErrMsqlResident,
            FlwStrErrOnlyElse,
            FlwtabStrInvalidMedia,
            FlwtabStrSelfJoincond,
            FlwtabStrUnselectedSeg,
            FlwtabStrJoinSameDb,
            FlwtabStrBrowserDsp,
            FlwtabStrDsqlRngErr,
            FlwtabStrErrITyp,

            FlwtabStrErrNotAlpha,
            FlwtabStrErrRcNoService,
            FlwtabStrErrRcWrngRcode,
            FlwtabStrErrRcWrngService,
            FlwtabStrImpEmptyForm,
            FlwtabStrLocExpSimple,
            FlwtabStrNonuniqueKey,
            FlwtabStrOnlyClass0,
            FlwtabStrRefNotInJoin,
            FlwtabStrRefSelAfter,

            FlwtabStrRefStorageDif,
            FlwtabStrErrRcServiceNoSrvr,
            FlwtabStrErrRcServiceWrngSrvr,
            FlwStrErrBlockElse,
            BrktabStrRngMainPrgErr,
            BrktabStrDirectsqlTransErr,
            BrktabStrErrDupControlPre,
            BrktabStrErrDupControlSuf,
            BrktabStrErrDupControlVer,
            BrktabStrDupOpSecErr,

            BrktabStrErrNoTrigger,
            BrktabStrErrEvalExp,
            BrktabStrErrBrkExpAttrNum,
            BrktabStrLinkMainPrgErr,
            BrktabStrFormClassErr,
            BrktabStrErrEndBlock,
            BrktabStrErrEndLink,
            BrktabStrErrExp,
            BrktabStrErrIoFile,
            BrktabStrErrFormWrite,

            BrktabStrErrMissBlock,
            BrktabStrErrMissLink,
            BrktabStrErrNestedLink,
            BrktabStrErrPrg,
            BrktabStrErrRtcodeAttr,
            FldtabStrTreeOnbatchErr,
            BrktabStrErrVar,
            BrktabStrLockTransErr,
            BrktabStrLockTransModeErr,
            BrktabStrRngLocBlobErr,

            [DisplayString(ResourceKey = "TaskPropertiesTransactionModeGroupErr_s")]
            BrktabStrTransGroupErr,
            BrktabErrBrowserNoCache,
            MrgtabStrNoHyper,
            MrgtabErrNoTagName,
            MrgtabStrNoFldErr,
            MrgtabStrNoCommand,
            MrgtabStrNoPrefixErr,
            MrgtabStrNoSuffixErr,
            MrgtabStrSamePresufErr,
            MrgtabStrTmplDupelseErr,

            MrgtabStrTmplDupfldErr,
            MrgtabStrTmplDuptagErr,
            MrgtabStrTmplElseErr,
            MrgtabStrTmplEndifErr,
            MrgtabStrTmplFileErr,
            MrgtabStrTmplIfErr,
            MrgtabStrTmplNovartagErr,
            MrgtabStrTmplOpentagErr,
            MrgtabStrTmplRepeatErr,
            MrgtabStrTmplRepeatifErr,

            MrgtabStrTmplTagToobigErr,
            MrgtabStrBlobErr,
            MrgtabStrNoTmplErr,
            SrngtabErrIllegalVar,
            SrngtabErrIllegalVarType,
            SrngtabErrOnResident,
            SrngtabErrIllegalNoQuote,
            SrngtabErrInvalidVar,
            ExptabErrCndrangeInside,
            ExptabErrCallprogNotAllowed,

            ExptabErrRecursiveCall,
            ExptabErrNestingLimit,
            ExptabErrExpOutOfRange,
            ExptabErrExpcalcInvalid,
            ExptabErrMixup,
            ExptabErrNotMsqlFunc,
            ExptabErrVar,
            DspdefStrErrMixdisp,
            DspErrSqlExp,
            DitdefStrInvalidBlobeType,

            DitdefStrErrUrlOnly,
            DitdefStrErrData,
            DitdefStrErrImg,
            DitdefStrErrWide,
            DitdefStrErrProg,
            DitdefStrErrBadhigh,
            DitdefStrErrBadtithigh,
            DitdefStrErrAttr,
            DitdefStrErrLine,
            DitdefStrErrNosup,

            DitdefStrErrPushInvTrgr,
            DitdefStrErrIllegalChar,
            DitdefStrErrEmptyLine,
            DitdefStrErrNames,
            DitdefStrErrSubformMissingTarget,
            DitdefStrHtmlIsMissing,
            DitdefStrNoJavaFile,
            DitdefStrNoHtmlFile,
            DitdefStrErrUomSize,
            ConfirmStrErrSortBlob,

            HyperErrNotValidProg,
            DatcntStrDspTypeMixup,
            DatcntStrNoDisplayFld,
            DatcntStrLnkTypeMixup,
            DatcntStrNoLinkFld,
            ArgTabErrNoName,
            ArgTabErrDupName,
            ArgTabErrTypeMixup,
            CstioStrErr3,
            CstioStrErr4,

            ChkErrBrowserUnderOnline,
            ChkErrOnlineUnderBrowser,
            IoftabErrHdrFtrDsp,
            RmcStrDisabledForJ2ee,
            ChkErrTskTyp,
            ChkErrFrmTyp,
            FldtabStrDoesnotSupportCtrl,
            DitdefStrChkNodeSupportDatatype,

            DitdefStrChkNodeSameDatatype,
            DitdefStrChkNodeidParentidCurrtask,
            ChkExpAttrErr,
            DitdefStrChkNodeImageIdx,
            DitdefStrChkNodeFromTable,
            StyletabErrDupName,
            StyletabErrNoExp,
            StyletabErrNoName,
            DitdefStrErrExpval,
            EnvsrvrStrNotFound,

            FlwtabStrErrWrngCompleted,
            FlwtabStrErrWrngFault,
            BrktabStrDatetimeErr,
            SqlFormStrNoSort,
            CallwebOperationNotBlank, //10374
            BrktabStrErrDupControlCng,
            SqlFormNoTransErr,
            DatcntStrNoVar,
            RtStrModeNotallowed,
            ChkErrControlNotSupported,
            BrktabStrErrTable,
            ComStrObjectMustbeDefine,
            ComStrObjectNotexist,
            ComStrSubobjectStorageDate,
            ComStrSubobjectInst,

            ComStrSubobjectMustbeEmpty,
            ComStrObjectMustbeActivex,
            ComStrObjectCom, //10387
            ComStrMethodMustbeDefine,
            ComStrDefineNonOptArg,
            ComStrRetcodeMustBeNum,
            ComStrObjectInstantiation,
            ComStrObjectArray,
            ComStrSelparamInstantiation,
            ComStrStorageAsObject,
            IoftabErrVario,
            ExptabErrUnusedExp,
            ExptabErrExpected,

            ExptabErrOperator,
            ExptabStrErrDate,
            StrErrTime,
            ExptabErrComplex,
            ExptabErrCallMainPrg,
            ExptabErrParams,
            ExptabErrExpected1,
            ExptabErrForm,
            ComStrTypelibNotexist,
            ComStrSelvarInstantiation,

            ComStrOcxAsRef,
            ComStrObjectIsCom,
            CallPubNoCabinetNameExp,
            CallPubNoProgNameExp,
            ComStrOleNotInsertable,
            ComStrPropMustbeDefine,
            ComStrOleBlobOnly,
            ComStrOcxInTable,
            VecErrDisplayed,
            VecErrDiffCellAttr,

            VecErrCantBeUsed,
            BrktabStrErrBadIo,
            BrktabStrErrForm,
            VecErrInDsqlOut,
            ComStrWrongDatatype,
            ComStrTypelibMustbeDefine,
            DitdefStrErrMulLbLayering,
            DitdefStrErrMulLbCellAttr,
            DitdefStrErrMulLbDataAttr,
            DitdefStrChkNodeidParentidSameVar,

            FldtabStrNoSliderRng,
            BrktabStrErrEventBadAttr,
            ChkRsevntDestCtxWaitYesErr,		// 10430
            ChkRsevntDestCtxUserEventErr,
            RbStrDisplstExpNotAlpha,
            RbStrBadDisplay,
            BrwNoVarErr,
            DitdefStrErrPushButtonClick,
            EvtParamWarnParamMiscount,
            EvntParamErrTypeMixup,
            DbtabStrErrBlob,
            FlwtabStrErrNoXmlInBrowser,
            FlwtabStrJoinDatetimeErr,

            ExptabErrOperNextTooDeep,
            DspErrDefaultBtnNonBtn,
            RangeStrErrNoVar, 			// 10443
            BrktabErrFirstParamAttrDef,
            BrktabErrSecondParamAttrDef,
            ChkErrSubformNotTobeHandled,
            ChkErrSqlCmdMissing,
            ExptabStrVarFrmMoreHand,
            ExptabStrVarOutOfScope,
            ChkWebsErrRcModeMismatch,	// 10450
            ChkWebsErrRcInvalidMethod,
            ExptabErrDatetimeInMsql,
            ChkWebsErrRcClientMUnknown,
            ChkWebsWarningRcTypeMismatch,
            BrktabErrPreloadview,
            DitdefStrErrSelProgParallel,	// 10456
            BrktabErrPreloadviewNoMainSource,
            DitdefStrErrSubformProgParallel,
            ChkStrSelprgWithNoParkOnClk,
            DitdefStrErrRowHighlightColor,
            DbhtabStrXsdSchemaNotSet, 	//10461
            FldtabStrXmlErrBlob, // "blob field cannot be in data model"
            StrRichClientOperNotAllowed,// "rich client operation not allowed"
            ChkErrCallFromRichClient,
            ChkErrCallToRichClient, 	// 10465
            ChkErrIllegalOnlineExp,
            ChkErrIllegalBrowserExp,
            ChkErrIllegalRichClientExp,
            ChkErrClientOnlyExpNotAllowed,
            ChkErrServerOnlyExpNotAllowed,
            ChkErrClientServerExpNotAllowed,
            TaskruleErrFuncNameBlank,
            ChkErrMixedOperNotAllowed,
            ChkWebsWarningUnequalArgs,
            ChkWebsErrArgModified,
            ChkErrNoClientSideOpr,
            ChkErrNoActivexOle,
            DitdefStrErrWindowType4,
            ChkErrMixedRecompForVarNotAllowed,
            FlwtabStrErrNoXmlInRichClient,
            ChkStrMultiSrvrAccFlwSeq,
            ChkStrSrvrAccWhileScreenBrowsing,
            ChkStrMultiSrvrAccLoop,
            ChkStrUnknownOprInTp,
            ChkStrMixedAccessNotAllowed,
            ChkErrActivexEventNotAllowed,
            ChkErrNoVarInRc,
            ChkErrNoClientSideRaiseOpr,
            ChkErrEventNotAllowed,
            DitdefStrErrSubformProgParallelRc,
            ChkErrSubformGuiModel,	// 10491
            ChkErrSubformRcModel,
            ChkErrSubformBrModel,
            ChkErrDestSubformRc,
            ChkErrSubformGuiForm,
            ChkErrSubformRcForm,
            ChkErrSubformBrForm,
            MnuChkErrIllegalSourceContext,
            InvokeOsCommandMustbeDefined,
            RngtabWarnSqlwhereIgnoredInRcbcTask,
            DitdefStrErrIllegalClientExp,

            FramesetStrErrOneFormConnected,
            FramesetStrErrSelectionIsMissing,
            FramesetStrErrWrongSelectionType,
            FramesetStrErrFormWithoutLayout,
            FramesetStrErrFormReplace,
            DitdefStrErrRcframesetProgParallelRc,
            DitdefStrErrRcframesetProgParallel,
            ChkWarnForLargeProg,
            BrktabErrMissingVal,
            TskErrSfcontrolNameForRefreshHidden,

            DitdefStrErrTreeImgIdxMissing,
            ChkErrCtrlUnsupported,
            ChkErrFramesUnsupported,
            BrktabStrErrRichclientNoninteractive,
            ChkStrRecommendationLimit,
            ChkErrIncrUpdUnsupported,
            DotnetStrObjectMustbeDefine,
            DotnetStrRcTaskOnly,
            DotnetStrSyntaxErr,
            DotnetStrMustRefferObj,

            DotnetStrNotIdenticalObjectType,
            DotnetStrMustInheritControl,
            DotnetStrErrDotnetCellModelNotAllowed,
            PrgtabErrStrIllegalPublic,
            RngtabWarnSqlwhereDeferredTmode,
            DotnetStrObjectMustbeDotnet,
            DnErrTypeNotFound,
            DnErrAmbigiousType,
            DnErrInvalidType,
            DnErrMemberNotFound,

            DnErrGenericType,
            DnErrInvalidAction,
            DnErrNoSignatureMatch,
            DnErrAmbigiousSignatureMatch,
            DnErrSignatureNotSupplied,
            DnErrException,
            DnErrUnExpected,
            DnErrInvalidArrayCtor,
            DnErrParenthesisExpected,
            DnErrArrayBracketExpected,

            DnErrNumericParameterExpected,
            DnErrRankMismatch,
            DnErrIncompleteExpression,
            DnErrInvalidArray,
            DnErrInvalidMethod,
            DnErrCannotAccessTypeOnVar,
            DnErrCannotAccessStaticMemberOnObject,
            DnErrCannotAccessNonStaticMemberOnType,
            DnErrAliasDeadlock,
            DnErrNamespaceOrTypeNotFound,

            DnErrDnrefNotAllowed,
            DnErrPropIndexerReadOnly,
            DnErrCanNotCast,
            DnErrDncastParam2ShouldBeDntype,
            DnErrObjectTypeNotDefined,
            DnErrReturnTypeMismatch,
            DnErrArgumentTypeMismatch,
            DnCompilationError,
            DnErrCannotCreateStaticClassObject,
            DotnetStrDontUseAbstractControl,
            DnInvalidName,
            DnErrEventNotFoundForObject,
            DotnetStrAssemblyNotInCrr,
            ChkErrOperAllowedInRichClientOnly,
            DnErrNoArrayInitializer,
            DnErrIllegalParamAsType,
            DnErrPublicConstructorNotFound,

            ChkErrServerExpNotAllowed,
            ChkErrClientExpNotAllowed,
            DnErrRetvalObjectTypeNotDefined,

            DnErrCannotCreateAbstractClassObject,
            DnErrMdiFrameIsnotDefined,
            ChkErrSoapLiteNotLoaded,
            DnErrUmodifiableVarNotPassedAsRef,
            DnErrReadonlyVarModifiedInConstructor,

            DnCompilationWarning,
            ExptabErrJpnOnlyFunc,

            //till here .net errors have been added
            ErrorVariableOutOfRange,
            ErrorOutOfRange,

            ControlNodeIdParentIdFromCurrentTask,
            ErrorInvalidAttributeForControl,
            ErrorEditControlAttributeBlobMultiLine, // "Edit control with attribute blob must be multiline", //10583
            ErrorAttributeDotNetIsntSupportedForControl,
            ErrorVectorIsntSupportedForControl,
            ErrorSupportedType,
            ExptabErrMixup1,
            ErrorInvalidtype,
            ErrorInvalidExpression,
            CallMainProgramNotAllowed,
            InvalidFunctionNameError,
            ErrorFunctionNameReserved,
            FunctionNameBlankError,

            DitdefstrErrNoBlob,
            DataSourceKeyNonUniqueError,
            FieldPartOfDateTimeErr,
            ChkErrCallToOnline, //10597

            ChkErrCallToBrowser,
            BrktabErrEventBadAttr,
            /// <summary>
            /// Appears when a string could not be parsed into the corresponding <see cref="DataModel.GuiComplexVal"/>
            /// </summary>
            ComplexValueInvalid,
            /// <summary>
            /// Exception without explicit cause.
            /// </summary>
            GeneralException,
            ConfirmStrRecursiveModel,
            ErrorStringIsTooLong,
            [DisplayString(ResourceKey = "ErrorTempFolder_s")]
            CreateTempFolderFail,

            ErrorEmptyRange,
            ErrorOneVlaueInRange,
            ErrorVectorFieldModelNotSupportedForRealField,
            ErrorDotNetFieldModelNotSupportedForRealField,
            ErrVariableMustBeFromTask,
            [DisplayString(ResourceKey = "FolderEmpty_s")]
            ErrorFolderNameEmpty,
            [DisplayString(ResourceKey = "FolderNameExist_s")]
            ErrorFolderNameExist,
            [DisplayString(ResourceKey = "FolderValidation_s")]
            ErrorFolderValidation,
            DbhSegmentErrColumnNotAllowed,
            RangeVariableErrorEqualMode,
            RangeVariableErrorTwoRange,
            RangeVariableSelectionError,
            BrktabErrFormWrite,
            ErrorAllowedStorageType,
            ErrorNotAllowedStorageType,
            /// <summary>
            /// This is 10620. The next three members take 10621 to 10623.
            /// </summary>
            ErrorOnlyPositiveValueAccepted, //10620

            CopyPasteErrorNoControls,
            CopyPasteErrorTooLarge,
            CopyPasteErrorAllocationFailed,
            /// <summary>
            /// The numbering jumps to 16024. The members below run to 16030 (ChkErrCallToWC).
            /// </summary>
            CopyPasteErrorVersionMismatch = 16024,
            DitdefStrErrCtrlPos,            //16025
            DitdefStrErrFramePos,
            DitdefStrErrFramePos2,
            ErrorNodeTypeSupportedDataType,
            ItemNotAvailable,
            ChkErrCallToWC,
            /// <summary>
            /// This is explicitly 10625, so 10624 is left unassigned.
            /// </summary>
            FramesetStrErrWrongOnlineFormSelectionType = 10625,
            /// <summary>
            /// This block runs 6922 to 6929 (StrErrFormNameValidationFirstChar).
            /// </summary>
            StrErrNameEmpty = 6922,
            StrErrNameMustBeUniuqe,//6923
            StrErrNameValidationIllegalChars,
            StrErrNameValidationFirstChars,
            StrErrFormNameEmpty,
            StrErrFormNameValidationIllegalChars,
            StrErrFormNameMustBeUniuqe,
            StrErrFormNameValidationFirstChar,
            /// <summary>
            /// From here the values run 16031 to 16049 (PrivateJSONDataSourceError). They continue
            /// right after ChkErrCallToWC = 16030.
            /// </summary>
            StrErrCanNotAttachedToData = 16031,
            [DisplayString(ResourceKey = "IllegalRange_s")]
            CodeLineManipulationIllegalRange,
            [DisplayString(ResourceKey = "BlockCannotBeRepeatedOrMoved_s")]
            CodeLineManipulationBlockCannotRepeatedOrMove,
            [DisplayString(ResourceKey = "BlockOverwrite_s")]
            CodeLineManipulationBlockOverwrite,
            [DisplayString(ResourceKey = "BlockError_s")]
            CodeLineManipulationBlockError,
            [DisplayString(ResourceKey = "DataViewIllegalMoveIn_s")]
            CodeLineManipulationDataViewIllegalMoveIn,
            [DisplayString(ResourceKey = "DataViewIllegalMoveout_s")]
            CodeLineManipulationDataViewIllegalMoveOut,
            [DisplayString(ResourceKey = "FlowErrorLinkNested_s")]
            CodeLineManipulationFlowErrorLinkNested,
            [DisplayString(ResourceKey = "ModelsErrorOverwiteClass_s")]
            CodeLineManipulationModelsErrorOverwiteClass,
            [DisplayString(ResourceKey = "ModelsErrorOverwiteAttr_s")]
            CodeLineManipulationModelsErrorOverwiteAttr,
            [DisplayString(ResourceKey = "CodeLineManipulationDeclareCannotBeNested_s")]
            CodeLineManipulationDeclareCannotBeNested,
            [DisplayString(ResourceKey = "CodeLineManipulationRemarkHeadersCannotBeNested_s")]
            CodeLineManipulationRemarkHeadersCannotBeNested,

            ErrorOutOfRangeFloat,
            ErrorTableWidthIs0,
            ErrorRowHeightIs0,
            ErrorRTFModelForNonRTFControl,
            ErrorNonRTFModelForRTFControl,
            ErrorOutOfRangeIncludingZero,
            PrivateJSONDataSourceError,

            /// <summary>
            /// Codes that callers use and the native table had no entry for. They take the next
            /// values, after PrivateJSONDataSourceError.
            /// </summary>
            I_PARTIALLY_CONVERTED,
            E_LOCKED_TABLE,
            ParkedLine_CannotRule1,
            DeclareAndParkedLine_CannotRule1,

            /// <summary>
            /// Other spellings that callers use for members above. They stand last, so that
            /// Localization.GetLocalizedDescription finds the first spelling of each value; where
            /// the first spelling has a text, its other spellings name the same text.
            /// </summary>
            CodeOK = CODE_SUCCESS,
            M_OK = CODE_SUCCESS,
            MSG_SUCCESS = CODE_SUCCESS,
            MSG_NOERR = CODE_SUCCESS,
            SUCCESS = CODE_SUCCESS,
            Sucsess = CODE_SUCCESS,
            NONE = CODE_SUCCESS,
            I_UPGARDE_REPOSITORY = MIGRATION_REQUIRED,
            E_CONVERT_FAIL = MIGRATION_ERR,
            [DisplayString(ResourceKey = "GeneralException_s")]
            E_GENERAL_ERROR = GeneralException,
            CODE_UNIPAAS_NOT_VALID = CODE_UNIPAASCOMP_NOT_LOADED,
            [DisplayString(ResourceKey = "STR_DN_LOAD_FAILED_s")]
            CODE_DOTNET_NOT_VALID = CODE_DN_LOAD_FAILED,

            #endregion

        }

        /// <summary>
        /// This is stored as a 4-byte int and compared with the native parameter type values 0 and
        /// 1.
        /// </summary>
        public enum MESSAGE_INFO_PARAMETER_TYPE : int
        {
            STRING,
            INTEGER
        }

        /// <summary>
        /// This struct has no CharSet, so ValType marshals as one ANSI byte. DoubleVal follows the
        /// pointers and the int at its natural 8-byte alignment.
        /// </summary>
        public struct MGVAL_ITEM
        {
            public char		    ValType;        /* Q type of value of data */
            public IntPtr           StrVal;	    /* string value */
            /// <summary>
            /// Unicode string value
            /// </summary>
            public IntPtr           UStrVal;
            public int		    IntVal;
            public double           DoubleVal;     // Value for all number types
            public bool             BoolVal;
            /// <summary>
            /// May be used by .NET to implicitly know a number is for a long and not a double (usefull for IsEqualTo)
            /// </summary>
            public bool             IsIntVal;
        } ;

        /// <summary>
        /// A delegate that is used to allow the call to be asynchronous.  This is necessary so that the launch gargage that it may have to do to put the window of the Magic IDE to the
        /// front will execute without waiting for this routine to return, since we do not want the call to time out or the user experience a delay.  This delay is caused because the .Net code is
        /// running on the thread of the MAGIC IDE and does not return until it can't do anymore garbage til everything is resolved.
        /// </summary>
        /// <param name="windowID">The ID of the window to navigate to, or the ID of the window we came from</param>
        /// <param name="rowISN">The row to select in the window</param>
        /// <param name="columnID">The column on the row to select; 0 is the primary key</param>
        /// <param name="flags"></param>
        /// <param name="executeNavigation"> Flag that indentify wether to execute the navigation now or just update the NavigationState </param>
        public delegate void NavigateCallback(int windowID, int rowISN, int columnID, int flags, bool executeNavigation);


        public delegate bool NewStudioIsBusyCallback();
        public delegate void OpenCRFIntegrationPaneCallback();
        public delegate void OpenCustomPropertiesEditorCallback(IntPtr expIdx, Int32 programIsn, Int32 subtaskIsn, Int32 dspIsn, bool isReadOnly, bool needToSyncData);
        public delegate void OpenExpressionEditorCallback(IntPtr expIdx, Int32 programIsn, Int32 currentTaskIsn, Int32 subtaskIsn, Int32 brkIsn, Boolean isReadOnly, Boolean openAsSelectionList, Boolean needToSyncData, Boolean forceSaveChanges);
        public delegate bool OpenInVisualCodeCallback(Int32 prgIsn, Int32 taskIsn, Int32 formIsn, bool needToSyncData, System.IntPtr output);
        /// <summary>
        /// The child window handle is passed as a 32-bit value.
        /// </summary>
        public delegate int OpenIntegrationDialogWindowCallback(Int32 childWindowHwnd);
        public delegate int OpenMessageBoxCallback([MarshalAs(UnmanagedType.LPWStr)] string title, [MarshalAs(UnmanagedType.LPWStr)] string message, Int32 messageBoxButton, Int32 messageBoxImage, Int32 defaultButton);

        /// <summary>
        /// OpenProjectCallback
        /// </summary>
        /// <param name="location">Application \ Project Location if not converted Studio calls OpenProjectLocationConversionDialog</param>
        /// <param name="ProjectName">Project name</param>
        public delegate void OpenProjectCallback(string location,string ProjectName);
        public delegate void OpenTaskEditorCallback(Int32 programIsn, Int32 currentTaskIsn, Int32 subtaskIsn, Int32 formIsn, System.UInt16 classNumber, Boolean isReadOnly, Boolean isRichClient, Boolean isMobileDesignMode, Boolean needToSyncData);
        /// <summary>
        /// retIndex is a native pointer that receives the chosen index.
        /// </summary>
        public delegate int OpenVSPickListDialogCallback(IntPtr retIndex, Int32 programIsn, Int32 subTaskIsn, Int32 mgConstWinId, Int32 mgConstVarId);
        public delegate void OpenWebGenerationSettingsCallback();
        public delegate void OpenWebModulePropertiesCallback(Int32 folderIsn);

        public delegate bool OverwriteMainProgramConfirmationCallback();
        public delegate void RefreshTaskDataAndPaneCallback(Int32 programIsn, Int32 taskIsn);
        public delegate void RefreshTaskNameCallback(Int32 programIsn, Int32 taskIsn);

        /// <summary>
        /// The kind of object CreateSpecialObject builds from the record it is handed.
        /// </summary>
        public enum SpecialCode
        {
            ChangeCode,
        }

        /// <summary>
        /// This is returned by UpdateLine. Its numeric order (0, 1, 2) must match the native codes.
        /// </summary>
        public enum ReturnValue
        {
            Ok,
            Error,     
            ReloadFromDll,
        }

        public delegate void SetCurrentProgramHasBeenModifyCallback(Int32 prgIsn, Boolean mod);
        public delegate void SetExpressionEditorWindowOpenCallback(bool IsExpressionEditorOpen);
        public delegate void SetProgressBarMaximumValueCallback(Int32 maximum);
        public delegate void TaskEnsureDataIsValid(int prgIsn, int tskIsn, int componentGlobalIsn);
        public delegate void UpdateProgressBarCallback(Int32 increamentValue, IntPtr messageInfo);
        /// <summary>
        /// These callbacks run from native code. They must not throw across the boundary, because
        /// an exception cannot unwind into native frames.
        /// </summary>
        public delegate void VerifyWebEnvironmentCallback();

        #endregion OnDllToXamlWhenStudioIsClosingCallback
        #region OnXamlToDllMethods

        
        public struct WebClientSettings
        {
            /// <summary>
            /// The fixed-size strings here are all inline. FILE_NAME_SIZE + 1 gives 262 slots and
            /// NAME_SIZE + 1 gives 129. Longer text is cut so the last slot can hold the
            /// terminator. This struct sets no CharSet, so it defaults to ANSI and each slot is one
            /// byte.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (FILE_NAME_SIZE + 1))]
            public string WebProjectName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (FILE_NAME_SIZE + 1))]
            public string OutputFolder;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (FILE_NAME_SIZE + 1))]
            public string sourceImagesFolder;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_SIZE + 1))]
            public string selectedTheme;
            public bool generateMetaData;
            public bool multiLingualSupport;
            /// <summary>
            /// Defines which program to Run on startup
            /// CARE: ISN Value Zero may also be a program being ISN
            ///     Only valid for MVC(web services) will be ignored for ML / SA
            /// </summary>
            public int StartupProgramISN;

            public bool UseWorkspace;
            /// <summary>
            /// NAME_LEN + 1 = 31 slots, so a workspace name holds at most 30 characters before it
            /// is truncated.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public string WorkspaceName;

        }
        #endregion OnXamlToDllMethods

        #region Structs
        /// <summary>
        /// This is a value type, so it is always embedded inline (12 bytes) wherever it appears.
        /// </summary>
        public struct COMPLEX_ISN
        {
            public Int32 ObjectIsn_;
            public Int32 ComponentIsn_;
            public Int32 MagicType_;
        }

        /// <summary>
        /// Field order and types must match the native record byte for byte. Reordering, inserting
        /// or retyping a field shifts every later offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class ComponentH
        {
            public Int32    Isn_;
            /// <summary>
            /// The layout classes in this file set no CharSet, so ByValTStr sizes count single ANSI
            /// bytes. NAME_LEN + 1 = 31 bytes holds a 30-character name plus its terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String Name_;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (COMPONENT_DESC_LEN + 1))]
            public String Description_; // <! max component description length + \0
            public char     CompType_;  // <! component type
            public Int32    IsnFolder_; // <! the folder where this item is stored
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CMT_LEN + 1, ArraySubType = UnmanagedType.U2)]
            public char[]	Comment_ = new char[ (MAX_CMT_LEN + 1) * 2]; // 2 = each 2 bytes is enough for StudioDll
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (FILE_NAME_SIZE + 1))]
            public String FilePath;
            public MESSAGE_INFO Result;
            public Int32    componentGlobalIsn;
            public Int32    globalIsn;
            /// <summary>
            /// Note: we only load AssemblyName when needed.  
            /// </summary>
            public IntPtr AssemblyName;
            /// <summary>
            /// if AssemblyId is zero it means AssemblyName should be loaded from the native table 
            /// </summary>
            public Int32 AssemblyId;

        }

        /// <summary>
        /// PROP_DETAILS has no fields, so this class's fields start at offset 0, exactly as if it
        /// had no base class.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class GARTANIA_COMP_PROP_DETAILS: PROP_DETAILS
        {
            public Boolean Immediate; //!< when TRUE the web service will be run by the Server's thread
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (FILE_NAME_SIZE + 1))]
            public String  HelpFile;  //!< For RC - Help full name
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_SIZE + 1))]
            public String  HelpKey;   //!< For RC - Help key
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (FILE_NAME_SIZE + 1))]
            public String  CabinetFile; //!< For RC - Sis file name to decompress

            public Int32 	Modify;  //!< flag to indicate if this component is Modified
            /// <summary>
            /// This one is sized with a literal 257, not a FILE_NAME_SIZE expression. Keep it equal
            /// to the native array length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
            public String CabinetFileName; //!< full path of the jar
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (FILE_NAME_SIZE + 1))]
            public String ProjectFileName; //!< full path of the project

            public Int32	ModelsNum;  //!< num of Models in the component (uses for import or export)
            public Int32	FilesNum;   //!< num of Files in the component (uses for import or export)
            public Int32	ProgramsNum;//!< num of Programs in the component (uses for import or export)
            public Int32	HelpsNum;   //!< num of Helps in the component (uses for import or export)
            public Int32	RightsNum;  //!< num of Rights in the component (uses for import or export)
            public Int32	EventsNum;  //!< num of Events in the component (uses for import or export)
            public Int32	FuncsNum;   //!< num of FUncs in the component (uses for import or export)

            public Int32	ModelsStartPos; //!< Start Pos of Models
            public Int32	FilesStartPos;  //!< Start Pos of Files
            public Int32	ProgramsStartPos;//!<Start Pos of Programs
            public Int32	HelpsStartPos;  //!< Start Pos of Helps
            public Int32	RightsStartPos; //!< Start Pos of Rights
            public Int32	EventsStartPos; //!< Start Pos of Events
            public Int32	FuncsStartPos;  //!< Start Pos of function

            public Int32 CtlIdx;

        }

        /// <summary>
        /// Remark is MAX_CMT_LEN + 1 = 1001 ANSI bytes inline, unlike the two-byte comment arrays
        /// in the other records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MG_COMP_OBJECT_INFO
        {
            public Int32 Isn;
            public Int32 ObjectIsn;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String Name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String PublicName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (MAX_CMT_LEN + 1))]
            public String Remark;
            public Int32 ItemType;
        };



        /// <summary>
        /// This derives from the empty PROP_DETAILS, so the layout begins at Path. The strings are
        /// native-owned pointers, not inline buffers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class DOTNET_COMP_PROP_DETAILS : PROP_DETAILS
        {
            public IntPtr Path;
            public IntPtr Name;
            public Boolean Resolved;
            public Boolean SpecificVersion;
            public Boolean Modify;
        };

        [StructLayout(LayoutKind.Sequential)]
        public class DOTNETALIAS
        {
            public Int32 Isn;
            public IntPtr Alias;
            public IntPtr DotNetType;
            public Int32 AssemblyId;
            public Boolean IsDuplicate;
        };

        /* ------------------------------------------------------------ */
        /* PROPERTY DETAILS                                             */
        /*                                                              */
        /* NOTE This structure may not be defined within StudioIdTypes  */
        /*      since that would cause a circular reference between     */
        /*      this file and the header of the Dll.                    */
        /* ------------------------------------------------------------ */
        [StructLayout(LayoutKind.Sequential)]
        public class PROP_DETAILS
        {
        };
        /// <summary>
        /// propDetails points at one of the PROP_DETAILS-derived records. The kind is chosen by
        /// context, not by anything in this record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class COMP_PROP_DETAILS
        {
            public IntPtr propDetails;
        };
        #endregion

        #region Rights
        //-------------------------------------------------------------------------------
        // Description: This structure defines all the right and public rights
        //-------------------------------------------------------------------------------
        [StructLayout(LayoutKind.Sequential)]
        public class RGHT
        {
            public Int32 isn;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String public_name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (RIGHT_KEY_LEN + 1))]
            public String key;
            public Char fPublic;  //!< if True this right appear in the public right list
            public Int32 Isn_Folder;//!<folder which contains this item
            /// <summary>
            /// The native side sees 1001 two-byte (U2) elements, which is 2002 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (MAX_CMT_LEN + 1), ArraySubType = UnmanagedType.U2)]
            public Char[]	Comment = new Char[(MAX_CMT_LEN + 1) * 2]; // 2 = each 2 bytes is enough for StudioDll
            public Int32	ComponentGlobalIsn;
        };
        #endregion

        #region Folders
        [StructLayout(LayoutKind.Sequential)]
        public class FOLDER_ITEM
        {
            public Int32 	isn;                // folder isn
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String name;               // folder name
            public Int32 	fromItem;           // the first son of the folder
            public Int32	nItem;              // number of sons
            public Boolean IsWebModule;         // If the folder is a web module folder
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String WebModuleName;         // If the folder is a web module folder, the web module name
            public Boolean LoadOnDemand;
        };

        #endregion

        #region HLP

        [StructLayout(LayoutKind.Sequential)]
        public class HLP
        {
            public Int32 isn;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String public_name;
            public Char Type;
            public Int32 Isn_Folder;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (MAX_CMT_LEN + 1), ArraySubType = UnmanagedType.U2)]
            public Char[] Comment = new Char[(MAX_CMT_LEN + 1) * 2]; // 2 = each 2 bytes is enough for StudioDll
            public Int32	ComponentGlobalIsn;
        }
        #endregion

        // structures identifying an entity in the tasks header structure
        #region TASK STUFF
        [StructLayout(LayoutKind.Sequential)]
        public class TSKH
        {
            public Int32 Isn;	        // unique isn for the task
            /// <summary>
            /// A Boolean in a layout class marshals with the default rule for bool fields unless a
            /// MarshalAs says otherwise. Keep it matching the native member's actual width.
            /// </summary>
            public Boolean IsProgram;	// (Boolean - 1 byte) this field is a Boolean flag to specify whether it is a subtask or a Magic Program.
            public Int32 taskIsn;   // task isn

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN_100 + 1))]
            public String Name;	        // the Task's name

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String PublicName;	// the Task's public-name

            public Boolean IsExternal; // (Boolean - 1 byte) this field is a Boolean flag to specify whether it is an external task.
            public Int32 IsnFolder;			// the folder where this item is stored.

            /// <summary>
            /// This holds 11 bytes inline (10 characters plus the terminator) for the date text.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
            public String LastUpdate;	// in format YYYYMMDD
            /// <summary>
            /// This holds 9 bytes inline (8 characters plus the terminator) for the time text.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public String Time;		// in format HHMMSS

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (MAX_CMT_LEN + 1), ArraySubType = UnmanagedType.U2)]
            public Char []Comment = new Char[(MAX_CMT_LEN + 1) * 2];	// 2 = each 2 bytes is enough for StudioDll

            public Char taskType;	    // the type of the task, alternatives are, % = sign of empty resident, # = sign of empty DML, * = sign of empty online, / = sign of empty Batch.
            public Int32	Mask;			// contains mask bits of this item. - for example, SPACE bit indicates if this component is used by some other items.
            public Boolean Interactive;	// (Boolean - 1 byte) indicating whether or not the Task (program in RM) runs As Is (false) or Parkable (true) in website

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (MAX_TASKID_LEN + 1))]
            public String UserTaskIdName;	// a name line as parameter to this task to identify this run for monitoring purposes
            public Boolean ParallelExecution;	// (Boolean - 1 byte)
            public Boolean InitiateMainProgram;	// (Boolean - 1 byte) this field is a Boolean flag to specify whether it is a parkable program that initiate the main program.
            public Boolean CopyGlobalParameters;	// (Boolean - 1 byte) this field is a Boolean flag to specify whether when calling the Web Service, (true) to copy values from global parameters of the Task Run to global parameters of Web Service Task Run
            public Boolean SingleInstance;	// (Boolean - 1 byte) this field is a Boolean flag to specify whether this task can instantiate more than once or not.
            public Int32	ComponentGlobalIsn;
            //Web Services new properties
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ROUTE_PATH_SIZE)]
            public String RoutePath;
            /// <summary>
            /// MAX_ROUTE_PARAM_LIST_SIZE = 1001 bytes, so the parameter list is capped at 1000
            /// characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ROUTE_PARAM_LIST_SIZE)]
            public String RouteParameters;
        }

        // Complex ISN
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class STUDIO_TASK_ID
        {
            public Int32 globalComponentIsn;
            public Int32 programIsn;
            public Int32 subtaskIsn;
            public Boolean isProgram;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class TASK
        {
        }

        [StructLayout(LayoutKind.Sequential)]
        public class TRIGGER_CLASS
        {
            public char TriggerType_;	// type of the event trigger: none/magic/system/user/control
            // The following fields are used for magic event getting
            public Int32 SystemEvent_;
            public Int32 EventInterval_;

            public Int32 Expression_;		// Condition expression for the trigger

            // Event Trigger
            public Int16    EventCode_;
            /// <summary>
            /// Nested formatted classes are marshaled inline as embedded records. Each one is
            /// created here so the outer record is never marshaled with a null member.
            /// </summary>
            public TASK_ELEMENT_ID EventIsn_ = new TASK_ELEMENT_ID();

            // Timer parameters
            public Int32 TimerHdl_;

            // Error parameters
            public Int32 ErrorType_;

            // External Event Parameters
            public TASK_ELEMENT_ID Var_ = new TASK_ELEMENT_ID();

            // Com/Dotnet Event Host class
            public GUID_ITEM ClsId_ = new GUID_ITEM();

            // Com/Dotnet Event Name
            public IntPtr EventName_;
            public Int32 EventNameLen_;
            public Int32 EventId_;

            // for dotnet object or control
            public IntPtr/*StrLine_Temp*/  DNType_;	// dotnet Type defined
            public IntPtr/*StrLine_Temp*/ RealDNType_;	// : for dotnet object or control assigned to var
            /// <summary>
            /// -1 means unused, 0 means unknown, and a positive value is an assembly ISN.
            /// </summary>
            public Int32 AssemblyId_;					//-1 = not used, 0 = unknown, >0 = isn of Assembly in .DLL.TXT 
        };

        [StructLayout(LayoutKind.Sequential)]
        public class TASK_ELEMENT_ID
        {
            public Int32    parent;
            public Int32	isn;
            public Int32	component;
        };

        /// <summary>
        /// Represents an APPLICATION object, basically all the things that are written
        ///  in the .RSE file.
        /// Relevant file: TGACCTDF.H
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 16)]
        public class APPLICATION_PROPERTIES
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (FILE_NAME_SIZE + 1))]
            public String projectName; // project Path + name
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (RIGHT_KEY_LEN + 1))]
            public String ctl_rght_key;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (RIGHT_KEY_LEN + 1))]
            public String ctl_super_key;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (RIGHT_KEY_LEN + 1))]
            public String pub_rght_key;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (FILE_NAME_SIZE + 1))]
            public String iconFileName;  // Icon full path name
            public char   nul_clc;       // nulls hidden
            /// <summary>
            /// COMPLEX_ISN is a value type, so it is embedded inline as three Int32s (12 bytes).
            /// </summary>
            public COMPLEX_ISN  rght_fld_idx;    // VEE id of Current Users Right key

            public WebClientSettings webClientSettings;

        };

        #region Models

        /// <summary>
        /// Represents a Model-object
        /// Relevant file: TGMDL.H
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MODEL
        {
            public Int32    Isn_;                   // unique isn for the model
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String Name_;				// the model's name
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String public_name_;
            public Char ModelType_;				// The model type (Actual/Logical)
            public Char ModelAttr_;				// The model attribute (Alpha/Numeric/Date/Time etc...).
            public Int32 IsnFolder_;			// the folder where this item is stored.
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (MAX_CMT_LEN + 1), ArraySubType = UnmanagedType.U2)]
            public Char[] Comment_= new Char[(MAX_CMT_LEN + 1) * 2]; // 2 = each 2 bytes is enough for StudioDll 
            public Int32 ComponentGlobalIsn;
        };
        #endregion

        #region Dbh
        [StructLayout(LayoutKind.Sequential)]
        public class DBH_ITEM
        {
        public Int32	isn;		        // unique isn for the dbh
        /// <summary>
        /// Unlike most name fields in this file, this one is sized NAME_LEN, not NAME_LEN + 1. That
        /// leaves 30 bytes: 29 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NAME_LEN)]
            public String name;		            // dbh name
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public String dataSourceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NAME_LEN)]
            public String database;
        public Int32    Isn_Folder;	                // the folder which contains this item
        /// <summary>
        /// DB_STR_DESC_MAX = 31 bytes, so a public name holds 30 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DB_STR_DESC_MAX)]
            public String public_name;		// the dbh's public-name
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (MAX_PATH + 1))]
            public String accessKey;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (MAX_PATH + 1))]
            public String databaseInformation;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (MAX_PATH + 1))]
            public String owner;                    // New owner name - ADAPTABLE
        public Boolean hasHint;
        /// <summary>
        /// DB_STR_LONG_MAX = 512 bytes, so hint text holds up to 511 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DB_STR_LONG_MAX)]
            public String hintText;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (MAX_PATH + 1))]
            public String xsdSchemaFile;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (MAX_PATH + 1))]
            public String rootElementName;
            public IntPtr viewMainElementName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (MAX_CMT_LEN + 1), ArraySubType = UnmanagedType.U2)]
            public Char[]	Comment = new Char[(MAX_CMT_LEN + 1) * 2]; // 2 = each 2 bytes is enough for StudioDll
        public Int32    position_isn;	// where we save the position for in with
        public Int32    array_size;
            public Char row_identifier;
            public Char use_sql_cursor;
            public Char db;
            public Char encr;
            public Char cache;
            public Char resident;
            public Char check_exist;
            public Char del_upd_mode;
            public Char Uninherited;
            public Int32    meta_tree_size;	// Size of dbh description tree in memory
            public Int32	ViewCompoundNodeIsn;
            public Int32    XML_ParentLocateIndex_Isn;
            public Boolean modify;
            public Boolean Loaded;
            public Boolean isXmlSource;
            public Boolean isIsamSource;	// true if dbh is dbase,dbf,access, but not SQL or XML or vir
            public Boolean DbAllowDbName;	// true if the DBH allows other tables to be defined as children and columns as parents 
            public Boolean FMAllowNull;		// True if the first segment of any dependent SOCK in browser will have to have the FM_ALLOW_NULL bit defined
            public Char tableType;
            public Int32	ComponentGlobalIsn;
            public Boolean IsInnerDataSource; // true if dbh is an inner source of another datasource - relevant only for vir dbh

        }

        [StructLayout(LayoutKind.Sequential)]
        public class DBH
        {
        };

        #endregion

        #region KEY
        [StructLayout(LayoutKind.Sequential)]
        public class KEY_ITEM
        {
            public Int32 isn;

            /// <summary>
            /// Each of these four key strings is 32 bytes inline, so 31 usable characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public String Name;				
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public String DbName;			
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public String DbInfo;			
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public String HintText;		
            public Boolean IsUnique;		// Is the key unique
            /// <summary>
            /// This is meaningful only when IsUnique is false.
            /// </summary>
            public Boolean IsDuplicate;	// Can the key contain duplicates (valid only if the key is not unique).
            public Boolean IsPrimaryKey;	// Is the key the Primary-Key
            public Boolean HasHint;		// Is there a hint
            public Boolean IsClustered;	// Is the key a "clustered" index. only Microsoft SQL.
            public Char Direction;		    // What is the direction of the key
            public Char Rangemode;		    // The range when updating the key's values
            public Char IndexType;		    // What is the index type.
            public IntPtr Comment; 
        };
        #endregion

        #region FOR KEY
        [StructLayout(LayoutKind.Sequential)]
        public class FOR_KEY_ITEM
        {
            public Int32 isn;  // key isn

            // reference key (dbh and key)
            public COMPLEX_ISN referenced_dbh;
            public Int32 referenced_key_isn;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public String Name;		// Key's name
            public Boolean CreateInDb; //true if the foreign key has to be created in the database 
        };
        #endregion

        #region SEGS

        [StructLayout(LayoutKind.Sequential)]    
        public class SEG_ITEM
        {
        public Int32    isn;		        // unique isn for the segment
        public Int32    fld_isn;
        public Int16    len;
        public char     Order;
            public Int32    HeaderIsn;
            public Int32    ParentDbhIsn;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class SORT_ITEM : SEG_ITEM
        {
            public TASK_ELEMENT_ID field = new TASK_ELEMENT_ID();
        };

        #endregion SEGS

        #region field field
        [StructLayout(LayoutKind.Sequential)]
        public class FLD_ITEM
        {
            public Int32 isn_;			// isn of the field
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public String Name_;	// the field's name
            public IntPtr Comment; // field's comment
        };

        #endregion field




        //-------------------------------------------------------------------------------
        // Description: used for returning a property details from DLL to XAML.
        //-------------------------------------------------------------------------------
        [StructLayout(LayoutKind.Sequential)]
        public class PROP_SYNC_ITEM
        {
        public Int32 isn;
        public IntPtr/*StrLine_Temp*/  xsdName;
        public IntPtr/*StrLine_Temp*/ alias;
        public Boolean isCompound;
        public Boolean isRepeatable;
        public Boolean isOptional;
        public Boolean isAttribute;
        public Boolean isSimpleContent;
        public Boolean isChoice;
        public Int16 firstFld;
        public Int16 recursionFld;
        public Recursion recursive;
        public Boolean inView;
        public Boolean canBeInView;
        public Boolean hasSimplesInView;
        public char  shouldTraverseDom;
        public Boolean alreadyScanned;

        public Boolean protectFromReset;

        public Boolean hasRepeatableDescendant;
        public Boolean has2ndRecursiveChildNode;

        /// <summary>
        /// This is uint, so it is 4 bytes unsigned. The native index must not be negative.
        /// </summary>
        public uint compoundListIdx;

        };
	
        [StructLayout(LayoutKind.Sequential)]
        public class STORAGE_TYPE_ITEM
        {
        public Int32 isn;
        public IntPtr/*StrLine_Temp*/ description;
        public char attribute;
        public char lengthVar;
        public char lengthAdd;
        public char flags; // Relevant flags: TGENG_ ...
        };

        /// <summary>
        /// CharSet.Unicode affects only char and string fields. This record has neither, so the
        /// setting changes no offsets here.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class MESSAGE_INFO_PARAMETER
        {
        /// <summary>
        /// This says how to read Val: STRING means it points at text, INTEGER means the value is an
        /// integer.
        /// </summary>
        public MESSAGE_INFO_PARAMETER_TYPE Typ;
        public IntPtr/*StrLine_Temp*/ Val;
        };

        /// <summary>
        /// ParamsList points at ParamsCnt consecutive MESSAGE_INFO_PARAMETER records. A count of
        /// zero means the message has no substitutions.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class MESSAGE_INFO
        {
        public IntPtr ParamsList;
        public uint ParamsCnt;
        /// <summary>
        /// The enum marshals as a 4-byte int. Its numeric value must match the native error table.
        /// </summary>
        public MESSAGE_CODE Code;
        };
        #endregion
        #region MNU
        [StructLayout(LayoutKind.Sequential)]
        public class MENU
        {
            public Int32 Isn_;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String Name_;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String EntryName_;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (MAX_CMT_LEN + 1), ArraySubType = UnmanagedType.U2)]
            public Char[] Comment_ = new Char[(MAX_CMT_LEN + 1) * 2]; // 2 = each 2 bytes is enough for StudioDll
        }
        #endregion
        #region VEE
        [StructLayout(LayoutKind.Sequential)]
        public class EXECUTION_MASK
        {
            public char mask;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class VEE_ITEM
        {
        public Int32    Isn;
        /// <summary>
        /// 0 means no field is used.
        /// </summary>
        public Int32    Fld;	        //!< Field Isn. 0 if not used
        public Int32    assg;
        public Int32    loc_min;
        public Int32    loc_max;
        public Int32    rng_min;
        public Int32    rng_max;
        public Int32    link;
        public Int32    dit_tk;
        public Int32    rcmp_len;
        public Int32    rcmp_idx;
        public Int32    dsp_len;
        public Int32    dsp_idx;
        public Int32    dit_len;
        public Int32    dit_idx;

        public Int32    OLSubformLen;
        public Int32    OLSubformIdx;
        public Int32 TabOrderDspsLen;
        public Int32 TabOrderDspsIdx;

        public char     mode;      //!< Vee Mode TGENG_TASKSTRUCT_VEE_MODE

        //System Fields
        public Boolean isParameter;
        /// <summary>
        /// This is null when the variable has no actual name.
        /// </summary>
        public IntPtr/*StrLine_Temp*/ RealVeeName; //  Actual Name of the Vee. if no actual name, null

        //Execution flags
        public EXECUTION_MASK BCExec =new EXECUTION_MASK();     //!< BC execution flags
        public EXECUTION_MASK RCExec =new EXECUTION_MASK();     //!< RC execution flags
        public EXECUTION_MASK WebCExec =new EXECUTION_MASK();   //!< Web execution flags

        public char     diffUpdate;             //!< Flag to decide if Diff Updates should happen.
        public char     PartOfDataview;         //!< Flag to decide if this variable is a part of Dataview definition
        public Int32    BreakIsn;               // locate variable is a part of which break line
        public IntPtr VariableDisplayName;     // like "prg_1.tsk_1.par_1.var_1"
        public Boolean exposedToClient;
}

        

        [StructLayout(LayoutKind.Sequential)]
        public class UPDATE_ITEM
        {
            public TASK_ELEMENT_ID Var =new TASK_ELEMENT_ID();
            public Int32     exp;
            public char mode;
            public char abort;
            public Int32 PropList;
        };

        [StructLayout(LayoutKind.Sequential)]
        public class TASK_LINE_INFO
        {
            public Int32 Isn;
            public Int32 Type;

            public BRK brk;
            public Int32 BreakIsn;
            public Int32 BreakLevel;
            public FLW flw;

            public IntPtr data;
            public IntPtr comment;

        /// <summary>
        /// brk and flw are embedded inline, so they are created here and never marshal as null.
        /// </summary>
        public TASK_LINE_INFO()
        {
            brk = new BRK();
            flw = new FLW();
        }
    };



        [StructLayout(LayoutKind.Sequential)]
        public class EVAL_ITEM
        {
        public Int32     exp;
            public TASK_ELEMENT_ID resVar = new TASK_ELEMENT_ID();
        };

        [StructLayout(LayoutKind.Sequential)]
        public class USER_EXIT_ITEM
        {
        public char wait;
        public Int32     exp;
            public TASK_ELEMENT_ID resVar = new TASK_ELEMENT_ID();
        };
	

        [StructLayout(LayoutKind.Sequential)]
        public class VERIFY
        {
            public IntPtr Message;
            public Int32 exp_msg;
            public char mode;
            public char display;
            public IntPtr title;
            public Int32 exp_title;
            public char image;
            public char buttons;
            public Int16 defaultButton;
            public Int32 defaultButtonExp;
            public TASK_ELEMENT_ID ReturnValue = new TASK_ELEMENT_ID();
            public Int32 errlogAppend;
            public Boolean imageDefValChanged;
            public Boolean errLogDefValChanged;
            public Boolean titleDefValChanged;
            public Int32 PropListIdx;
        };

        [StructLayout(LayoutKind.Sequential)]
        public class FLW
        {
            public Int32 Isn;
            public Int32 ObjectIsn;
            public Int32 exec_ynexp;
            public Int32 blk;
            public Int32 opr;
            public char dir;
            public char mode;

            public EXECUTION_MASK BCExec = new EXECUTION_MASK();  //!< BC execution flags
            public EXECUTION_MASK RCExec = new EXECUTION_MASK();  //!< RC execution flags
            public EXECUTION_MASK WebCExec = new EXECUTION_MASK();   //!< Web execution flags
            public Boolean Disabled;
        };

        [StructLayout(LayoutKind.Sequential)]
        public class DBTAB
        {
            public Int32 Isn;	//!< unique isn for the dbtab
            public Int32     name;
            public char  accss;
            public char share;
            public char open;
            public Boolean cache;	// (Boolean - 1 byte) this field is a Boolean flag to cache database index in task.
            public char del_upd_mode;
            public TASK_ELEMENT_ID xsdvar = new TASK_ELEMENT_ID();

            public COMPLEX_ISN num =new COMPLEX_ISN();
        };
        /// <summary>
        /// Text is a native-owned pointer. RemarkType decides how it is read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class REMARK
        {
        public IntPtr/*StrLine_Temp*/ Text;
        public Int32 RemarkType;

        public Int32 PropListIdx;
        };

        [StructLayout(LayoutKind.Sequential)]
        public class DATAVIEWSRC
        {
            public Int32 Isn;  //!< unique isn for the DATAVIEWSRC
            public char Type; //!< Line Type
            /// <summary>
            /// This index is read against the array picked by Type, so Type and Idx must be changed
            /// together.
            /// </summary>
            public Int32 Idx;  //!< Index in the corresponding (depending on type) data array
            public Int32 PropListIdx; //!< index of the prop list in the task array
        };
         

        [StructLayout(LayoutKind.Sequential)]
        public class LNK
        {
        public Int32 isn;
        public Int32 key ;
            public TASK_ELEMENT_ID returnVar = new TASK_ELEMENT_ID();
        public Int32 validation_ynexp ;
        public Int32 close ;
        public Int32 vees ;
        public Int32 vee;
        public char mode;
        public char dir;
        public char eval_cond;

            public EXECUTION_MASK BCExec = new EXECUTION_MASK();  //!< BC execution flags
            public EXECUTION_MASK RCExec = new EXECUTION_MASK();  //!< RC execution flags
            public EXECUTION_MASK WebCExec = new EXECUTION_MASK();   //!< Web execution flags

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String AltDbhName;              
            public Boolean Expanded;
            public Int32 PropListIdx;
            public COMPLEX_ISN dbh =new COMPLEX_ISN();
    };

    /// <summary>
    /// The order is y, x, dy, dx, as in the native box, not x first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MG_BOX
    {
        public int y;
        public int x;
        public int dy;
        public int dx;
    }

        #endregion

        #region TSKR
        [StructLayout(LayoutKind.Sequential)]
        public class ENVIRONMENT_ITEM
        {
            /// <summary>
            /// These follow the native field order one to one. The trailing comments name the
            /// native members.
            /// </summary>
            public bool IsNewToolkit;                       //PrtmIsNewToolkit;
            public bool XXLNumeric;                         //PrtmXXLNumeric_;
            public int PushButtonImagesNumber;              //PrtmPushButtonImagesNumber;
            public bool UseWindowsXPThemes;                 //PrtmUseWindowsXPThemesF;
            public bool SpecialFlatEditOnClassicTheme;      //PrtmSpecialFlatEditOnClassicTheme;
            public bool SpecialRadioSpacingV9Compatibility; //PrtmSpecialRadioSpacingV9Compatibility;
            public bool SpecialComChangeProps;              //PrtmSpecialComChangeProps_;
            public bool IsFullToolkitSupport;               //PrtmIsFullToolkitSupport;
            public bool SpecialLinkWriteAccess;             //PrtmSpecialLinkWriteAccess;
            public bool DateYearLast;                       //PrtmDateYearLast;
            public Char LANGUAGE;                           //PrtmLanguage;
            public IntPtr MagicRegistryKey;                 //PrtmMagicRegistryKeyPath;
            public Char TimeSeperate;                       //PrtmTimeSeperate;
            public bool DisableLocalFlags;                  //PrtmDisableLocalFlags;
            public Char DecimalSeperator;                   //PrtmDecimalSeperator;
            public bool IsFullTaskEditor;                   //IsFullTaskEditor;
            public bool ExpressionAutoComplete;             //ExpressionAutoComplete
            public bool ExpressionSignatureHelp;            //ExpressionSignatureHelp
            public IntPtr AuthoringToolPath;                //AuthoringToolPath
            public bool AllowTesting;                       //AllowTesting
            public bool TestUseOldTextbox;                  //TestUseOldTextbox
            public Boolean ShowCheckoutScreen;              //ShowCheckoutScreen
            public Boolean ShowCheckinScreen;               //ShowCheckinScreen
            public bool SpecialUseColorForRadio;            //PrtmSpecialUseColorForRadio;
            public bool SpecialTable2dPrint;                //PrtmSpecialTable2dPrint;
            public bool SpecialFormScalingByDefault;        //PrtmSpecialFormScalingByDefault;
            public bool SpecialCheckBoxOwnerDraw;           //PrtmSpecialCheckBoxOwnerDraw;
            public Char ShortDescriptionChar;               //i_bThousandsChar;
            public Int32 ZoomButtonFont;                    //RcStudioFontSize
        }

        [StructLayout(LayoutKind.Sequential)]
        public class TSKR_ITEM
        {
            /// <summary>
            /// Size is the byte size of the record. The values below follow the native task
            /// record's order.
            /// </summary>
            public int Size;
            public COMPLEX_ISN MainDb =new COMPLEX_ISN();
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String MainDbAltName;		
            public Int32 key;                   // for sql
            public Int32 key_exp;
            public Int32 locate_exp;            // sql range
            public Int32 range_exp;
            public Int32 mode_exp;
            public Int32 option_ynexp;
            public Int32 modify_ynexp;
            public Int32 create_ynexp;
            public Int32 delete_ynexp;
            public Int32 query_ynexp;
            public Int32 locate_ynexp;
            public Int32 range_ynexp;
            public Int32 key_ynexp;
            public Int32 sort_ynexp;
            public Int32 file_ynexp;
            public Int32 wopen_ynexp;
            public Int32 wclose_ynexp;
            public Int32 fground_ynexp;
            public Int32 cycle_ynexp;
            public Int32 select_ynexp;
            public Int32 suffix_ynexp;
            public Int32 confirm_ynexp;
            public Int32 cancel_ynexp;
            public Int32 repaint_ynexp;
            public Int32 flipfld_ynexp;
            public Int32 report_ynexp;
            public Int32 abort_ynexp;
            public Int32 AttachedPopupMenu;     // Attached popup menu
            /// <summary>
            /// MG_BOX is embedded inline at this position. It is created here so it never marshals
            /// as null.
            /// </summary>
            public MG_BOX box = new MG_BOX(); 
            public Int32 form_lines;
            public Int32 del_ynexp;
            public Int32 end_ynexp;
            /// <summary>
            /// These are counts of the task's number expressions, simple expressions and predefined
            /// texts.
            /// </summary>
            public Int32 subs;                // Number of number expressions      
            public Int32 expressions;         // Number of simple expressions      
            public Int32 dtexts;
            public Int32 texts;                 // Number of predefined texts        
            public IntPtr/*StrLine_Temp*/ iconFileName;
            public Int32 rsevnts;
            public Int32 isnArgument;
            public Int32 isnCustomProperties;
            public Int32 isnCustomValidators;
            public Int32 buffer_exp;
            public Int32 date;
            public Int32 time;
            public Int32 key_opt_ynexp;

            // DNETMRG
            public Int32 qry_locate_ynexp;
            public Int32 main_dsp_exp;
            public Int32 retval_exp;

            public char tabbingCycle;
            public char key_mode;               // Key Mode *VEE
            public char lock_strategy;
            public char locate_dir;
            public char range_dir;
            public char mode;
            /// <summary>
            /// Errors strategy setting for the task.
            /// </summary>
            public char err_strategy;           // Errors strategy      
            public char box_dir;
            public char cache_strategy;         // Database Cache
            public int PreloadView;      //!< Dataview Prefetch setting for a dataview
            public Boolean AllowEmptyDataview;
            public char end_mode;
            public Int32 op_level;            // Operator level      
            public char exestate;             // Execution status
            public char unique_tsk_sort;
            public char TransBegin;                 //!< Starting point for transaction
            public TASK_ELEMENT_ID TransGroup_var = new TASK_ELEMENT_ID();
            public char TransMode;                  //!< Direct SQL/Server Soft/Server Hard
            public Int32 chunk_size;          // Chunk size (for RC) - How many rows should RC send to server
            public Int32 TskSavep;                  //!< Task Save point value
            public Int32 RecSavep;                  //!< Record Save point value
            public Int32 SQLRange_exp;
            public Int32 PositionExp;               //!< Position ID expression (in array)
            /// <summary>
            /// This is one ANSI byte holding the usage code.
            /// </summary>
            public char PositionUsage;              //!< Position ID Usage; TGPOS_TO_UPLINE, TGPOS_TO_DOWNLINE etc. - set in TGENG_TSKL_POSUSE
            public Int32 ctl_fld_size;        // Expected size of the control VEE.
            public Int32 KeepNewContext_ynexp;
            public Int32 fld_rng_num;         // Number of field ranges in *TRG
            public Int32 cmp_list_size;       // Size of the composite property list
            public Int32 rec_event_interval;
            public Int32 dataview_result_set_limit;
            public Int32 LocRngCmtOfs;              //!< GUI Range Comment Offset
            public Int32 LocRngCmtLen;              //!< GUI Range Comment Length
            public Int32 VarRangeCount;      //!<Count of variable ranges belonging to the task

            

            public TASK_ELEMENT_ID header_var = new TASK_ELEMENT_ID();
            public IntPtr/*StrLine_Temp*/ DbSqlRange;           //!< Direct SQL range expression
            public IntPtr/*StrLine_Temp*/ SqlStatementOutput;   //!< SQL Translated Statement as inserted into the task
            public IntPtr/*StrLine_Temp*/  SqlStatement;          //!< Direct SQL Statement as inserted into the task

            public bool RcMdiCloseTask;         //!< Task closes explicitly mdi window (generates additional gui command)
            public bool IsEmptyTask;            //!< Task is empty
        };
        #endregion

        #region BRK
        [StructLayout(LayoutKind.Sequential)]
        public class BRK
        {
            public Int32 Isn;
            public char Level;
            public char Type;
            public Int32 FormIsn;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_SIZE + 1))]
            public String Text;
            public Int32 ReturnExp;
            public char Scope;
            public Int32 EnabledYNEXP;

            public Int32 Propagate;
            public char EngineDirect;
            public Int32 ShowMsg;
            public Int32 LastPositioned;
            public Boolean HasCallOper;

            public TRIGGER_CLASS Trigger = new TRIGGER_CLASS();	//!< Trigger Parameters

            public EXECUTION_MASK BCExec = new EXECUTION_MASK();  //!< BC execution flags
            public EXECUTION_MASK RCExec = new EXECUTION_MASK ();  //!< RC execution flags
            public EXECUTION_MASK WebCExec = new EXECUTION_MASK ();  //!< Web execution flags

            public Int32 PropListIdx;

            public Boolean Expanded;        // Placeholder for UI
            public char ExecOn;             // Event Execution flag
            public Boolean Disabled;

            public TASK_ELEMENT_ID Reference = new TASK_ELEMENT_ID();	// CtrlId.associated variable

            public Int32 PrmLen;
        }

        #region Event handlers information
        [StructLayout(LayoutKind.Sequential)]
        public class HANDLER_INFO_ITEM
        {
            public char brkLevel;
            public char brkType;
            /// <summary>
            /// This is an ordinary string field with no MarshalAs. It follows the default string
            /// marshaling for the layout, not an inline buffer.
            /// </summary>
            public String/*StrLine_Temp*/ text;
            // isZoom - when true, zoom is present for the specified control. 
            // When false, zoom is not present for the specified control, but the dataview.
            //
            // Introduced for supporting the same name for data-control on the dataview and its sub-controls 
            public Boolean isZoom;
            public Int32 reference;
            public Int32 formIsn;
            public Int32 controlIsn;
        };  //HANDLER_INFO_ITEM
        #endregion Event handlers information
        #endregion

        #region TgWebRemark TextItems
        [StructLayout(LayoutKind.Sequential)]
        public class TEXT_SPAN
        {
            public Int32 start;
            public Int32 end;
            public Int32 type;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class TEXT_SPANS
        {
            public IntPtr spans;
            public Int32 textSpansCount;
        }
        #endregion TgWebRemark TextItems
        #region Expressions
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class EXP_ITEM
        {
            public Int32 Isn;
            /// <summary>
            /// With CharSet.Unicode, each of these buffers is EXP_INFIX_LEN = 20490 UTF-16 units,
            /// about 40 KB. One EXP_ITEM copies roughly 80 KB per marshal.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = EXP_INFIX_LEN)]
            public String ShortFormat;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = EXP_INFIX_LEN)]
            public String ExpandedFormat;
            public IntPtr/*StrLine_Temp*/ CollapsedRTF;

            public EXECUTION_MASK ExecutionFlagsRC = new EXECUTION_MASK();
            public EXECUTION_MASK ExecutionFlagsBC = new EXECUTION_MASK();
            public EXECUTION_MASK ExecutionFlagsWebC = new EXECUTION_MASK();
            /// <summary>
            /// This is the parse result as a MESSAGE_CODE, so it is 4 bytes. CODE_SUCCESS (0) means
            /// the expression parsed without error.
            /// </summary>
            public MESSAGE_CODE ParseError;
            public Int32 ReturnAttributeDesc;  // Isn of function to get the return attribute description
        } //EXP_ITEM
        #endregion

        #region AutoComplete
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class AUTOCOMPLETE_ITEM
        {
            public IntPtr/*StrLine_Temp*/ displayedText;
            public IntPtr/*StrLine_Temp*/ insertedText;
            public IntPtr/*StrLine_Temp*/ description;

	
            public Int32 ImageId;
            public Int32 itemType;
        }//AutoCompleteItem

        [StructLayout(LayoutKind.Sequential)]
        public class AUTOCOMPLETE_INFO
        {
            public Int32 Count;
            public IntPtr Items;
        }//AutoCompleteItemList
        #endregion
        
        #region GUID
        [StructLayout(LayoutKind.Sequential)]
        public class GUID_ITEM
        {
            public UInt32 Data1;
            public UInt16 Data2;
            public UInt16 Data3;
            /// <summary>
            /// Exactly 8 bytes go native. Set Data4 to an 8-byte array before marshaling.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public Byte[] Data4;
    };

        /// <summary>
        /// The embedded GUID is created here so it is inline and non-null.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class CLSID_EX_ITEM
{
        public GUID_ITEM clsid = new GUID_ITEM();	//!< Referenced clsid
        public Int32 canCreate;		// Indicates whather the class can be created on the current machine
            /// <summary>
            /// Conatins the name of the clsid, if not found then just the GUID
            /// </summary>
            public IntPtr Name;

};
        #endregion

        #region TYPELIB
        [StructLayout(LayoutKind.Sequential)]
        public class TYPELIB_INFO_ITEM
{
        public IntPtr name;	//!< Library name. Can be blank
        public Int32 nameLen;			//!< Library name length
        public GUID_ITEM clsid = new GUID_ITEM(); 		//!< type library guid
        public UInt16 MajorVer; 		//!< Major version
        public UInt16 MinorVer;		//!< Minor version
        public UInt64 LocaleId; 		//!< Locale code
}
        #endregion

        #region MGBUFFER
        [StructLayout(LayoutKind.Sequential)]
        public class MGBUFFER_ITEM
        {
        public IntPtr/*StrLine_Temp*/ name;	// Buffer name

        public Boolean isDefault;	    // Default locking Buffer?
        }
        #endregion
        #region PropertyList
        [StructLayout(LayoutKind.Sequential)]
        public class PROPERTY_LIST_INFO
        {
            public Int32 ModelType;//!< Class type: TaskStructure DataView etc.
        }

        /// <summary>
        /// value is a pointer whose meaning depends on propType and isAsData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode) ]
        public class PROPERTY_ITEM
        {
            public Int32 propType;
            public Int32 isAsData;
            public Int32 expression;
            public IntPtr value;
        }
        #endregion
        #region DIT
        [StructLayout(LayoutKind.Sequential)]
        public class DIT
        {
            public Int32 Isn;	//!< unique isn for the DIT
            public Int32 IsnFather;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class BLOCK
        {
        public Int32     dsp_pos;              //!< Pos in DSP array
        public Int32     close;
        public char mode;
        public Int32 start;
        public Int32 end;
        }
        #endregion DIT
        #region MODELTAB
        [StructLayout(LayoutKind.Sequential)]
        public class MG_MODEL_ITEM
        {
        public char Type;
        public Int32 DefObj;
        public Int32 PropId;
        public COMPLEX_ISN Model = new COMPLEX_ISN();
        public TASK_ELEMENT_ID Var = new TASK_ELEMENT_ID();
        }	
        #endregion

        #region  UI and RM-UI Coordinates
        /// <summary>
        /// Each coordinate is one ANSI byte wide, not an int.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class PLACEMENT_ITEM
        {
            public char x;
            public char y;
            public char dx;
            public char dy;
        };
        #endregion
        #region PIC
        /// <summary>
        /// CharSet.Unicode makes every char field here 2 bytes, and str 20 UTF-16 units. The native
        /// struct must use wide characters for the same offsets.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class PIC_SIGN
        {
        /// <summary>
        /// This is the used length of str, which can hold at most 20 units.
        /// </summary>
        public char len;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public String/*char[20]*/ str ;
        }
    
        /// <summary>
        /// Every char member below is 2 bytes because of CharSet.Unicode. The four embedded
        /// PIC_SIGN records sit inline between dec_pnt_is_first and format.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class PIC
        {
            // Pic what has been used in sscanf to create the pic
            // the if hebrew the string contains - "h" (true hebrew)
            // if netherlands digits will be represented by "N"
            // if swedish the pic will contain java 0x2e 0x2e thousands will be represented as 0x2e and decimal 0x2c.
            // if italian digits separator will be represented by 0x2e, decimals separator by ','
            public char hebrew;		// PIC_BMPBIT_HEB true hebrew 8 bites representation
            public char mixed;		// *lpicmp, *strPrefix & mod
            public char embeded;		// Hebrew alef-bet conversion
            public char negative;		// '-' at the end
            public char coma;			// ','
            public char left;			// 'L' hebrew alef-bet
            public char Pfill;		// separator
            public char pad;			// 'P' ' '
            public char Zfill;		// 'Z'
            public char zero;			// '0'
            public char trim;			// 'T'
            public char Askip;		// separator
            public char Decimal;		// '.'
            public char term_flag;	// ISN of term mask in term-masks-array.
            public char mask_chars;	// mask not contains spaces
            // NOTE: *WILL BE SET ONLY if PFILL IS NOT UPPER B IN BROWSER,
            // or if PATTERN TYPE  !=  PATTAERN_TYPE_CONST
            // to calculate the size
            public char whole;        // whole number size
            public char dec;     	// 1: N . NN				 5
            public Int32 size;             // 2: 3,DD%		 6
            public Int32 mask_size;     // 3: .#####,###NNN		13
                                   // 4: .#######,##0.00	 17
            // used only for the conversion of \##\##\##\ to MSQL
            // because [pic->mask_size] deferrs from the real mask
            // E.g. for 3#0 the mask-size=2+3='5', but 3#0 means
            // that Dollars-Decimals are separated
            // E.g. for 4#,##0.00 the mask-size=4+5=9, but the TableSQL
            // will be created different, like:  (!(fld != 0.0) -> '' _  *fld)
            public char pref_len;		// length of the calc-prefix
            public char suff_len;		// length of the calc-suffix
            public char FormatLen;
            public char dec_pnt_is_first;	// TRUE if dec_pnt==language_mix[] (comma) and GLOBAL:DecimalSeparator==','

            /* strings */
            public PIC_SIGN sign1 = new PIC_SIGN();	// normal sign
            public PIC_SIGN sign2 = new PIC_SIGN();	// negative sign
            public PIC_SIGN sign3 = new PIC_SIGN();	// extra negative sign
            public PIC_SIGN sign4 = new PIC_SIGN();	// calc negative sign

            /// <summary>
            /// format is 256 wide characters inline and TermMask is 32.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
            public String format;	//!< Complex format String: position can contain "s" "!" "&" "L" "l"
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public String TermMask;	// Term mask string
            public Int32 sizeOfBlobType;//number of bytes used for blob type storage
            public Int32 sizeOfWchar; //number of byte used for blob/string character representation
        }
        #endregion
        #region USER EVENTS
        [StructLayout(LayoutKind.Sequential)]
        public class USER_EVENT_ITEM
        {
            public Int32 Isn;   //!< unique isn for the event

            public char ForceExit; //!< Specify whether user event wants to Leave the displayed forms forcefully
            public IntPtr/*StrLine_Temp*/  Description; //!< user event description
            public IntPtr/*StrLine_Temp*/  Comment;

            public TRIGGER_CLASS Trigger = new TRIGGER_CLASS(); //!< the corresponding trigger for this userevent
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String PublicName; //!< Public Name
            public Boolean Expose;
            public Int32 ComponentGlobalIsn;    //!< new unique identifier of the component in Studio
        };
        #endregion
        #region APG
        /// <summary>
        /// Pack = 1 removes padding. The embedded COMPLEX_ISN starts right after FieldOrder at
        /// offset 12.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class APG_FIELD_ITEM
        {
            public Int32 Index;
            public Int32 SelectedIndex;
            public Int32 FieldOrder;
            public COMPLEX_ISN DataSourceISN;
            public Int32 GroupIDX;    //!<  Group ID to which this field belongs        
        };

        /// <summary>
        /// Packed without padding, so the two flags follow Index directly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class APG_LINK_ITEM
        {
            public Int32 Index;          // in APG_ProgramSheet.APG_Fields
            public Boolean IsSelected;
            public Boolean IsValid;
        };

        /// <summary>
        /// This is packed to 1, but two pointers are naturally aligned anyway. The struct is 2 ×
        /// IntPtr.Size bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class LINE_MANIPULATION_RANGE
        {
            public IntPtr/*StrLine_Temp*/ from;
            public IntPtr/*StrLine_Temp*/ to;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class APG_ITEM
        {
            public char mode;
            public Int32 IsnFolder;
            public COMPLEX_ISN  IsnModel = new COMPLEX_ISN();

            public char opt;
            public char disp;
            public char DispSize;
            public Int32 flds;
            public COMPLEX_ISN dbNum = new COMPLEX_ISN();
            public Int32 invokedFrom;
            public Int32 programIdx;

            /// <summary>
            /// FieldsVectorPtr points at FieldsVectorCount APG_FIELD_ITEM records. The foreign-key
            /// vector below follows the same pointer-plus-count rule.
            /// </summary>
            public IntPtr FieldsVectorPtr;
            public Int32 FieldsVectorCount;

            //!< optional foreign keys for the Links of this program
            public IntPtr ForeignKeyVectorPtr;
            public Int32 ForeignKeyVectorCount;
            
            /// <summary>
            /// This is NAME_LEN bytes, not NAME_LEN + 1, so it holds 29 characters plus the
            /// terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NAME_LEN)]
            public String prg_dsc;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH + 1)]
            public String fil_nam;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH + 1)]
            public String templatefile_name;

            public Int32 key;
        };
        #endregion
        #region IO DEVICE
        [StructLayout(LayoutKind.Sequential)]
        public class PDF_SECURITY_PROPERTIES
        {
             public Int32 DocumentOpenPasswordExpression;
             public Int32 ChangePermissionPasswordExpression;
             public Int32 PrintingYNExp;
             public Int32 ContentCopyYNExp;
             public Int32 ChangesYNExp;
             public Int32 PageLayoutYNExp;
        };
        [StructLayout(LayoutKind.Sequential)]
        public class IO_DEVICE_ITEM
        {
            public Int32 Isn;

            public char MediaType;
            public char Access;
            public char Format;
            public Int32 FileExpression;
            public Int32 PrintDialogYNExp;
            public Int32 PreviewYNExp;
            public Int32 PdfYNExp;
            public Int32 Copies;
            public Int32 CopiesExpression;
            public Int32 Rows;
            public Int32 CharacterSet;
            public char Orientation;
            public Int32 IONameToUseExpression;
            public char PaperSize;
            public TASK_ELEMENT_ID pageHeaderForm = new TASK_ELEMENT_ID();
            public TASK_ELEMENT_ID pageFooterForm = new TASK_ELEMENT_ID();

            public Int32 VisualToLogicalTranslationYNExp;
            public Int32 FlipLinesYNExp;

            public  IntPtr /* StrLine_Temp*/ Description ;
            public IntPtr/*StrLine_Temp*/  Comment ;

            public PDF_SECURITY_PROPERTIES PdfSecurity = new PDF_SECURITY_PROPERTIES();

            public IntPtr /*StrLine_Temp*/ Printer;

            public TASK_ELEMENT_ID Variable = new TASK_ELEMENT_ID();
        }
        #endregion
        #region FM
        [StructLayout(LayoutKind.Sequential)]
        public class FM_ITEM
        {
            public Int32 isn;
            public Int32 useCount;
            public Boolean Init;
            public IntPtr/*StrLine_Temp*/ Name;
            public IntPtr/*StrLine_Temp*/ Welcome;
            public Int32 fromVersion;
            public Int32 toVersion;
            public Int32 fmFlags;
            public Int32 sqlFlags;
            public Int32 isamFlags;
            public Int32 defFlags;

            public Int32 maxFields;
            public Int32 maxKeys;
            public Int32 maxSegments;
            public Int32 maxKeySegments;
            public Int32 maxAlphaLen;
            public Int32 maxKeyLen;
            public Int32 maxRecordLen;
            public Int32 maxFixedLen;
            public Int32 maxCTLRecordLen;
            public Int32 maxNestedTrans;
            public Int32 maxBlobs;
            public Int32 maxBlobSize;
            public Int32 maxObjectNameLen;

            public IntPtr/*StrLine_Temp*/  Storage;// [FMX_MAX_STORAGE];
            public IntPtr/*StrLine_Temp*/ orderTbl;	// [FMX_MAX_ORDER_TABLE] where to place this Attribute in clients order table

            public Int32 UserFlags;

            // Transaction related
            public Int32 MaxConnections;
            public Int32 IsolationLevel;
            public char LogLevel;

            public char DecimalSeparator;
            public char Language;
            public char DateMode;
        }
        #endregion
        #region FORMEDITOR
        [StructLayout(LayoutKind.Sequential)]
        public class FORM_ITEM
        {
            public Int32 isn;
            public Int16 classNumber;
            public Int32 interfaceType;
            public Int32 allFormsIndex;
        }

        #endregion
        #region CALL
        [StructLayout(LayoutKind.Sequential)]
        public class FORM_OPERATION_ITEM
        {
            public TASK_ELEMENT_ID ioDevice = new TASK_ELEMENT_ID();
            public TASK_ELEMENT_ID ioForm = new TASK_ELEMENT_ID();
            public Int32 offset;
            public char mode;
            public char delimiter;
        }
        
        [StructLayout(LayoutKind.Sequential)]
        public class COMPONENT_BASE
        {
            public Int32 ComponentGlobalIsn;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class COMPONENT_ITEM
        {
            public Int32 ComponentGlobalIsn;	//!< new unique identifier of the component in Studio
        }

        [StructLayout(LayoutKind.Sequential)]
        public class CALL_OPERATION_ITEM
        {
            //Called Program: Specific to Call Program
            public COMPLEX_ISN calledItemComplexIsn;
            public char mode;                   // SUBSECOND_CALL_HOSTPGM

            public Int32 argsCount;           // argument count            
            public Int32 displayForm;         // Display form
            public Int32 lockYNExp;           // lock VEE 
            public Int32 synchronizeDataYNExp;// SynchronizeDataOnReturn YNEXP
            public Int32 retainFocusYNExp;    // Rcbc second has focus
            public Int32 waitYNExp;           // wait VEE
            public TASK_ELEMENT_ID result = new TASK_ELEMENT_ID();          // result VEE
            public TASK_ELEMENT_ID returnedContextId = new TASK_ELEMENT_ID();    // VEE to hold a ticket to this called program CallMode 'D'
            public TASK_ELEMENT_ID returnCode = new TASK_ELEMENT_ID();  // VEE to hold return code from 
            public TASK_ELEMENT_ID reasonCode = new TASK_ELEMENT_ID();  // VEE to hold reason code from 
            public TASK_ELEMENT_ID messageId = new TASK_ELEMENT_ID();   // VEE to hold message id from
            public TASK_ELEMENT_ID header = new TASK_ELEMENT_ID();  // Fixed Context 

            public Int32 destinationFrameExpression;  // Exp to hold Destination frameset
            public IntPtr destinationFrame;       // DestinationFrame ( Used In SC_FRAMESET)
            public Int32 priorityExpression;
            public Int32 cabinetNameExpression;       // Exp to hold Cabinet file name
            public IntPtr serviceName;            // ServiceName (Used in CallMode 'V')
            public Int32 remoteProgramExpression;     // Exp to hold Remote program name     
            public IntPtr remoteProgram;          // Remote program path (Used in CallMode 'V')
            public IntPtr resultFile;             // ResultFile (Used in CallMode 'V')
            public Int32 publicNameExpression;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = (NAME_LEN + 1))]
            public String destinationSubForm;
            public IntPtr arguments;
            public IntPtr description;

            public char callConvention;

            //Used for InvokeUdp
            public char udpType;
            public Int32 show;
            public IntPtr cmd;
            public Int32 comOption;
            public IntPtr comElement;
            public IntPtr inputXSD;
            public IntPtr outputXSD;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ROUTE_PATH_SIZE)]
            public String RoutePath;
        }
        #endregion
        #region SQLFORM
        [StructLayout(LayoutKind.Sequential)]
        public class SQL_DATABASE_INFO_ITEM
        {
            public Int32 isn; 
            public IntPtr name;
            public Boolean isSelected;
        }
        #endregion
        #region MERGE

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class MERGE_PARAM_ITEM
        {
            public Int32 isn;
            public IntPtr name;
            public Int32 ixpName;
            public TASK_ELEMENT_ID  Var = new TASK_ELEMENT_ID();
            public Int32 ixpValue;        
            public Int32 ixpformat;
            public IntPtr format;
        };
        #endregion
        #region HTMLFORM

        [StructLayout(LayoutKind.Sequential)]
        public class HTML_RETRIEVE_ITEM
        {
            public Int32 Isn;			//COMPLEX DIT EXPRESSION ISN
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NAME_LEN + 1)]
            public String name;

            public ControlType type;						//Extracted Control Type
        };

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class TEMPLATE_TAG_ITEM
        {
            public Int32  isn;				//isn of html tag
            public IntPtr/*StrLine_Temp*/  name;				//Tag name
            public Int32 repeatIndex;		//repeat index of variable
        };
        #endregion
        #region ARGUMENT LIST

        [StructLayout(LayoutKind.Sequential)]
        public class ARG_ITEM
        {
            public Int32 isn;
            public TASK_ELEMENT_ID/*UT_VEE*/ var = new TASK_ELEMENT_ID();     // The variable associates with the argument.
            public Int32 exp;                   // The expression associates with the argument
            public IntPtr /*StrLine_Temp * */  name;	// The argument name
            /// <summary>
            /// I1 makes this flag one byte wide, unlike the unannotated bool fields elsewhere in
            /// the file.
            /// </summary>
            [MarshalAs(UnmanagedType.I1)]
            public bool skip;
        };

        /// <summary>
        /// arguments points at count ARG_ITEM records. The same pointer-plus-count shape is used by
        /// the custom property and validator lists.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class ARGUMENT_LIST
        {
            public Int32 count;	// Argument count
            public IntPtr /*ARG_ITEM **/  arguments;
        };
        #endregion
        #region CUSTOM PROPERTIES

        [StructLayout(LayoutKind.Sequential)]
        public class CUSTOM_PROPERTY_ITEM
        {
            public Int32 isn;
            public Int32 exp;               // expression associated with the argument
            public IntPtr /*StrLine_Temp * */  name;// name of the property
        };

        [StructLayout(LayoutKind.Sequential)]
        public class CUSTOM_PROPERTIES_LIST
        {
            public Int32 count;	            // number of properties
            public IntPtr/*CUSTOM_PROPERTY_ITEM* */ properties;
        };
        #endregion
        #region CUSTOM VALIDATORS 

        [StructLayout(LayoutKind.Sequential)]
        public class CUSTOM_VALIDATOR_ITEM
        {
            public Int32 isn;
            public Int32 condition;         // expression associates with the argument
            public IntPtr/*StrLine_Temp */  name;   //!< Custom Property name
            public Int32 errExp;            //!< the error expression
            public IntPtr/*StrLine_Temp* */ errMessage;         //!< The error message
        }; //CUSTOM_VALIDATOR_ITEM 

        [StructLayout(LayoutKind.Sequential)]
        public class CUSTOM_VALIDATORS_LIST
        {
            public Int32 count;	            // Validator count
            public IntPtr/*CUSTOM_VALIDATOR_ITEM* */ properties;
        };
        
        #endregion
        #region FIELD RANGE
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class FLD_RANGE_ITEM
        {
            public Int32 rngIsn;
            public COMPLEX_ISN fldNo = new COMPLEX_ISN();
            public Int32 fromExp;
            public Int32 toExp;
        };
        #endregion

        [StructLayout(LayoutKind.Sequential)]
        public class SqlTablesExtraData
        {
            public Int32 dbhIsn;

            /// <summary>
            /// dbhIsn is set at construction because this record is passed to native code as extra
            /// data.
            /// </summary>
            public SqlTablesExtraData(Int32 dbhIsn)
            {
                this.dbhIsn = dbhIsn;
            }
        }
        [StructLayout(LayoutKind.Sequential)]
        public class FLD_RANGE_COLLECTION_DATA
        {
            public int count;
            /// <summary>
            /// This points at a native vector of count range items. The constructor takes both
            /// values together so they cannot drift apart.
            /// </summary>
            public IntPtr/*vector FLD_RANGE_ITEM from UnipaasP.dll. contains TgFldRangeItem */ FLD_RANGE_ITEM;

            public FLD_RANGE_COLLECTION_DATA(int count,  IntPtr fldRangeCollecion)
            {
                this.count = count;
                this.FLD_RANGE_ITEM = fldRangeCollecion;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public class RAISE_EVENT_ITEM
        {
            public Int32 destinationCTXExpression;
            public Int32 immediateYNExpression;
            public Int32 argumentCount;

            public IntPtr/*RAISE_EVENT_ITEM_ARGUMENT* */   arguments;

            public TRIGGER_CLASS Trigger = new TRIGGER_CLASS();   //!< new isn for the event

            public Int32    propList;
        } //RAISE_EVENT_ITEM
        #region Colors
        [StructLayout(LayoutKind.Sequential)]
        //color structure
        public  class ColorItem
        {
            public Int32 isn ;       // item isn
            public IntPtr/*StrLine_Temp*/ name;			// the color's name
            public Int32    attribute;	// attribute number of the color
            public Int32    foregroundColor;	// attribute color
            public Int32    backgroundColor;	// attribute color
        }// ColorItem

        #endregion

        #region LogicalName
        [StructLayout(LayoutKind.Sequential)]
        //logical name structure
        public  class LogicalNameItem
        {
            public Int32 isn ;       // item isn
            public IntPtr/*StrLine_Temp*/ name;			// the logical name
            public IntPtr/*StrLine_Temp*/ translation;			// the logical name's translation
        }// LogicalNameItem
        #endregion

    [StructLayout(LayoutKind.Sequential)]
        public class EVENT_PARAMETER_ITEM
    {
        public Int32 isn ;          // item isn
        public IntPtr/*StrLine_Temp*/ comment; 
        /// <summary>
        /// Attribute
        /// </summary>
        public Char attr;			
        /// <summary>
        /// picture size of the field in strPrefix
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.U2)]
        public char []picture = new char[32 * 2]; // 2 = each 2 bytes is enough for StudioDll
        /// <summary>
        /// event model
        /// </summary>
        public COMPLEX_ISN model;
        /// <summary>
        /// event var name
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.U2)]
        public char []name = new char[32 * 2]; // 2 = each 2 bytes is enough for StudioDll
    };

        #region Fonts
        [StructLayout(LayoutKind.Sequential)]
        public class FontItem
        {
            public Int32 isn ;       // item isn
            public IntPtr/*StrLine_Temp*/ name;			// the Font's name
            public IntPtr/*StrLine_Temp*/ faceName;		// the font's face name
            public char		charSet ;		// charSet for the font
            public Int32 attribute ;		// attribute number of the font 
            public Int32	pointSize ;
            public Int32	orientation;
        }// FontItem
        #endregion
        [StructLayout(LayoutKind.Sequential)]
        public class ServiceItem
        {
            public Int32    isn;		    // service isn
            public IntPtr/*StrLine_Temp*/  name;			// the service's name
            public IntPtr/*StrLine_Temp*/  serverName;     // the rc server name
        }// ServiceItem


        [StructLayout(LayoutKind.Sequential)]
        public class VARIABLE_RANGE_ITEM
        {
            public Int32 isn;		// unique isn for the rangeVariable
            public Int32 veeIsn;	// variable isn
            public char mode;            // mode: TGFLDTAB_MODE_EQUAL/TGFLDTAB_MODE_RANGE.
        }//VARIABLE_RANGE_ITEM

        #region  APCLASS
        [StructLayout(LayoutKind.Sequential)]
        //Printer Structure
        public class PrinterItem
        {
            public Int32 isn ;       // item isn
            public IntPtr/*StrLine_Temp*/  name;			// the Printer's name
            public IntPtr/*StrLine_Temp*/  queue;
            public IntPtr/*StrLine_Temp*/  attributeName;
            public IntPtr/*StrLine_Temp*/  translationName;
            public Int32	lines;
        }// PrinterItem
        #endregion APCLASS
        #region PrintAttribute
        [StructLayout(LayoutKind.Sequential)]
        //print attribute structure
        public class PrintAttributeItem
        {
            public Int32 isn ;       // item isn
            public IntPtr/*StrLine_Temp*/ name;			// the print attribute's name
            public IntPtr/*StrLine_Temp*/ commandList;
            public char		color;
        }// PrintAttributeItem
        #endregion
        #region Mobile Devices

        [StructLayout(LayoutKind.Sequential)]
        public class MobileDeviceItem
        {
            public Int32 isn;
            public IntPtr/*StrLine_Temp*/ name;
            /// <summary>
            /// This is a 4-byte float, as in the native record.
            /// </summary>
            public float sizeInInches;
            public Int32 xResolution;
            public Int32 yResolution;
            public char os;
        }// MobileDeviceItem

        #endregion

        #region TYPE
        [StructLayout(LayoutKind.Sequential)]
        public class MgAttrItem
        {
            public char attr;				//attribute character
            public IntPtr/*StrLine_Temp*/ DnType;				//used if attr=ATTR_DOTNET only. String holding .NET type
            public char cellAttr;
        }// MgAttrItem
        #endregion

        #region Property Sheet
        [StructLayout(LayoutKind.Sequential)]
        public class GENERIC_PROP_DETAIL
        {
            // To support host specific property sheet
            // no memset 0 for the structure

            public IntPtr DisplayNameStr;		// Tooltip for this property
            public IntPtr Name;		    // Name of this property
            public IntPtr TypeName;		// Display name of the Data Type of this property
            public IntPtr HelpStr;		// help string tooltip title
            public IntPtr OptionStr;		// Displayed items
            public IntPtr OptionValues;	// Expression values to corresponding displayed item
            public Int32 OptionValuesCount ;	// size of option values
            public Int32 hashCode;		// hashCode of the Property
            public char DataType;		// Data type of the property (Id, Int, Bool, String, la la la)
        }// GENERIC_PROP_DETAIL

        [StructLayout(LayoutKind.Sequential)]
        public class MAP_DETAIL
        {
            public Int32 PropIndex;
            public Int16 StrId;
            public Int16 HelpStrId;
            public IntPtr Group;
            public Int16 MgHelpId;
            public char ZoomType;
            public char OptionsType;
            public char InGroupLoc;
            public char Misc1;
            public char Misc2;
            public IntPtr ValidFormat;
            public Int16 AsDataProp;
            public IntPtr ExportName;
            public Int32 WithData;
            public Int32 ShowInModel;
            public Int32 HasExpression;
            public Int32 IsEnabled;
        } // MAP_DETAIL

        /// <summary>
        /// PropId, value and Expression describe the current and updated value of one property.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class GENERIC_PROPERTY
        {
            public Int32 PropId;	    //For: version displayed
            public IntPtr value;	//For: initial value + new/modified value (String)
            public Int32 Expression;		//For: initial value + new/modified value (ULong)
            //For: property detail structure;
            // must be allocated by the handler
            public GENERIC_PROP_DETAIL PropertyDetails;
            public MAP_DETAIL MapDetails;
        };

        //////////////////////////////////////////////
        //Function Group Details
        [StructLayout(LayoutKind.Sequential)]
        public class FunctionGroupDetails
        {
            public IntPtr name; //from messageTable in unipaas
            public Int32 groupFlag;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class FunctionGroups
        {
            public Int32 count;	
            public IntPtr groups;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class FunctionDetails
        {
            public Int32 isn;
            /// <summary>
            /// Native code gets 40 single bytes (U1), so only the first 40 entries of the managed
            /// array cross the boundary.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40, ArraySubType = UnmanagedType.U1)]
            public char[] name = new char[80];
            public IntPtr description; //from messageTable in unipaas
            public Int32 mask;
            public Int32 groupFlags;
            public IntPtr syntax;
        }
        [StructLayout(LayoutKind.Sequential)]
        public class FunctionsInfo
        {
            public Int32 functionsCount;
            public IntPtr functions;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class INTERNAL_EVENT_PARAMETER_ITEM
        {
            public IntPtr Name;
            public char Attribute;
            public IntPtr Picture;
        };
        [StructLayout(LayoutKind.Sequential)]
        public class INTERNAL_EVENT_PARAMETERS_LIST
        {
            public Int32 count;
            public IntPtr parameters;
        };
        #endregion


        #region Data Binding
        /// <summary>
        /// These pointer fields are native strings. VeeIsn 0 means no variable is bound.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class DisplayedVariableItemData
        {
            public IntPtr Comment;              // the field comment
            /// <summary>
            /// Exactly 3 entries are marshaled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (3), ArraySubType = UnmanagedType.U1)]
            public Char[] Literal = new Char[3];	// Literal V, R, N
            public IntPtr Name;                 // The field name
            public Char Attribute;              // The Attribute
            public IntPtr DataSource;           // the data source name (view or Parameter name or contex)
            public IntPtr Picture;              // strPrefix. pic of the data
            public IntPtr ModelName;
            public Int32 VeeIsn;                // Variable ISN. 0 if not used
            public Boolean CanUseInForm;        //!< any vee can be used in "rc" form, with limitations (refsel, hyper, form ioform)
        }
      
        #endregion
    }
}
