using System;
using System.Runtime.InteropServices;
using System.Text;
using com.torrimex.util;

namespace TorriMex.Studio.Bridge
{
    /// <summary>
    /// The engine's API as the program calls it: each member of <see cref="StudioDllWrapper"/>
    /// calls the export of the same name in the engine DLL, <see cref="EngineDll"/>. The records
    /// the wrapper declares cross as they are laid out there; the strings the engine returns are
    /// copied out of its buffers.
    /// </summary>
    public class StudioDllImports : StudioDllWrapper
    {
        /// <summary>
        /// The native engine that holds the repository and the task model.
        /// </summary>
        public const string EngineDll = "UnipaasP.dll";

        private readonly IValidation validation = new ValidationImports();

        #region Methods

        public override void CheckOutObject(string Comment, int ObjectType)
        {
            NativeMethods.CheckOutObject(Comment, ObjectType);
        }

        public override void CheckInObject(string Comment, bool LeaveCheckedOut, int ObjectType)
        {
            NativeMethods.CheckInObject(Comment, LeaveCheckedOut, ObjectType);
        }

        public override bool IsVersionControlSupport()
        {
            return NativeMethods.IsVersionControlSupport();
        }

        public override bool IsObjectCheckedOut()
        {
            return NativeMethods.IsObjectCheckedOut();
        }

        public override bool SupportsCommentOnCheckOut()
        {
            return NativeMethods.SupportsCommentOnCheckOut();
        }

        public override bool SupportsCommentOnCheckIn()
        {
            return NativeMethods.SupportsCommentOnCheckIn();
        }

        public override bool OpenTree(int SecondaryObjectHandle, int SecondaryType, int ParentElementType, int ParentElementIsn)
        {
            return NativeMethods.OpenTree(SecondaryObjectHandle, SecondaryType, ParentElementType, ParentElementIsn);
        }

        public override bool CloseTree(int ObjectHandle)
        {
            return NativeMethods.CloseTree(ObjectHandle);
        }

        public override bool InsertNode(int ObjectHandle, int index, bool isRoot)
        {
            return NativeMethods.InsertNode(ObjectHandle, index, isRoot);
        }

        public override bool LeaveNode(int ObjectHandle, bool isRoot, bool freeHybridStudioTemporaryLoaded, IntPtr extraData)
        {
            return NativeMethods.LeaveNode(ObjectHandle, isRoot, freeHybridStudioTemporaryLoaded, extraData);
        }

        public override bool GetNodeData(int ObjectHandle, out IntPtr line)
        {
            return NativeMethods.GetNodeData(ObjectHandle, out line);
        }

        public override bool SetNodeData(int ObjectHandle, IntPtr line, IntPtr newVal)
        {
            return NativeMethods.SetNodeData(ObjectHandle, line, newVal);
        }

        public override int GetChildrenCount(int ObjectHandle)
        {
            return NativeMethods.GetChildrenCount(ObjectHandle);
        }

        public override bool CreateChildNode(int ObjectHandle, IntPtr parentNodeInfo, IntPtr defaultNodeValue, out IntPtr childNodeInfo)
        {
            return NativeMethods.CreateChildNode(ObjectHandle, parentNodeInfo, defaultNodeValue, out childNodeInfo);
        }

        public override bool CreateParentNode(int ObjectHandle, IntPtr childNodeInfo, int childNodeHashCode, IntPtr defaultNodeValue, out IntPtr parentNodeInfo)
        {
            return NativeMethods.CreateParentNode(ObjectHandle, childNodeInfo, childNodeHashCode, defaultNodeValue, out parentNodeInfo);
        }

        public override bool DeleteNode(int ObjectHandle, IntPtr parentNodeInfo, int nodeIndexInParent)
        {
            return NativeMethods.DeleteNode(ObjectHandle, parentNodeInfo, nodeIndexInParent);
        }

        public override bool CopyNode(int ObjectHandle, IntPtr nodeInfo)
        {
            return NativeMethods.CopyNode(ObjectHandle, nodeInfo);
        }

        public override bool CutNode(int ObjectHandle, IntPtr nodeInfo)
        {
            return NativeMethods.CutNode(ObjectHandle, nodeInfo);
        }

        public override bool IsInCutState(int ObjectHandle)
        {
            return NativeMethods.IsInCutState(ObjectHandle);
        }

        public override void ResetIsInCutState(int ObjectHandle)
        {
            NativeMethods.ResetIsInCutState(ObjectHandle);
        }

        public override bool PasteNode(int ObjectHandle, int pasteType, IntPtr nodeInfo, out IntPtr newRootPastedNode)
        {
            return NativeMethods.PasteNode(ObjectHandle, pasteType, nodeInfo, out newRootPastedNode);
        }

        public override bool IsCopyAllowed(int ObjectHandle, IntPtr nodeInfo, out IntPtr returnResult)
        {
            return NativeMethods.IsCopyAllowed(ObjectHandle, nodeInfo, out returnResult);
        }

        public override bool IsCutAllowed(int ObjectHandle, IntPtr nodeInfo, out IntPtr returnResult)
        {
            return NativeMethods.IsCutAllowed(ObjectHandle, nodeInfo, out returnResult);
        }

        public override bool IsPasteAllowed(int ObjectHandle, IntPtr nodeInfo, int pasteType, out IntPtr returnResult)
        {
            return NativeMethods.IsPasteAllowed(ObjectHandle, nodeInfo, pasteType, out returnResult);
        }

        public override bool RefreshNodeData(int ObjectHandle, IntPtr NodeInfo, out IntPtr result)
        {
            return NativeMethods.RefreshNodeData(ObjectHandle, NodeInfo, out result);
        }

        public override void SetExpressionEditorOpenOnFormEditor(bool val)
        {
            NativeMethods.SetExpressionEditorOpenOnFormEditor(val);
        }

        public override void SetOnVisualStudioPickListDialog(bool set)
        {
            NativeMethods.SetOnVisualStudioPickListDialog(set);
        }

        public override void FocuseOnOldStudio()
        {
            NativeMethods.FocuseOnOldStudio();
        }

        public override void PutActionToQueue(int action, int param)
        {
            NativeMethods.PutActionToQueue(action, param);
        }

        public override void SendMessageToOldStudio(int msg, int wParam, int lParam)
        {
            NativeMethods.SendMessageToOldStudio(msg, wParam, lParam);
        }

        public override void RestoreStateBeforeOpenFormDesigner(bool dropState)
        {
            NativeMethods.RestoreStateBeforeOpenFormDesigner(dropState);
        }

        public override void getUnLimitedString(ref IntPtr str)
        {
            NativeMethods.getUnLimitedString(ref str);
        }

        public override void getLimitedString(StringBuilder str)
        {
            NativeMethods.getLimitedString(str);
        }

        public override void getInt(ref short str)
        {
            NativeMethods.getInt(ref str);
        }

        public override string getUnicodeString()
        {
            return Marshal.PtrToStringUni(NativeMethods.getUnicodeString());
        }

        public override void TestMessageInfo(out IntPtr Result)
        {
            NativeMethods.TestMessageInfo(out Result);
        }

        public override bool StudioDllInit(string lpszCmdParam, out IntPtr iDotNetService)
        {
            return NativeMethods.StudioDllInit(lpszCmdParam, out iDotNetService);
        }

        public override bool StudioDllInitThread()
        {
            return NativeMethods.StudioDllInitThread();
        }

        public override void StudioDllClean()
        {
            NativeMethods.StudioDllClean();
        }

        public override bool CreateNewProject(string EdpFileName)
        {
            return NativeMethods.CreateNewProject(EdpFileName);
        }

        public override IntPtr OpenProjectPhase1(string EdpFileName)
        {
            return NativeMethods.OpenProjectPhase1(EdpFileName);
        }

        public override IntPtr OpenProjectPhase2(string EdpFileName, IntPtr messageInfo)
        {
            return NativeMethods.OpenProjectPhase2(EdpFileName, messageInfo);
        }

        public override void CloseProject()
        {
            NativeMethods.CloseProject();
        }

        public override void LoadPrintAttributeCollection()
        {
            NativeMethods.LoadPrintAttributeCollection();
        }

        public override void UpdateMobileDesignMode(bool active, bool shouldSaveToFile)
        {
            NativeMethods.UpdateMobileDesignMode(active, shouldSaveToFile);
        }

        public override IntPtr CheckVersionAndComponentLoaded(out bool isDefaultComponentLoaded)
        {
            return NativeMethods.CheckVersionAndComponentLoaded(out isDefaultComponentLoaded);
        }

        public override void StartMigration(bool shouldAddUserFuncComponent)
        {
            NativeMethods.StartMigration(shouldAddUserFuncComponent);
        }

        public override bool Open(int ObjectHandle, int ObjectType)
        {
            return NativeMethods.Open(ObjectHandle, ObjectType);
        }

        public override bool OpenSecondary(int SecondaryObjectHandle, int PrimaryType, int SecondaryType)
        {
            return NativeMethods.OpenSecondary(SecondaryObjectHandle, PrimaryType, SecondaryType);
        }

        public override bool OpenObjectInCollection(int hdl, int PrimaryType, int IsnObject)
        {
            return NativeMethods.OpenObjectInCollection(hdl, PrimaryType, IsnObject);
        }

        public override bool OpenAndLoadObjectInCollection(int PrimaryObjectHandle, int PrimaryType, int PrimaryIsn, out IntPtr Result)
        {
            return NativeMethods.OpenAndLoadObjectInCollection(PrimaryObjectHandle, PrimaryType, PrimaryIsn, out Result);
        }

        public override bool CloseAndUnLoadObjectInCollection(int ObjectHandle)
        {
            return NativeMethods.CloseAndUnLoadObjectInCollection(ObjectHandle);
        }

        public override void SetParentHandle(int childHandle, int newParentHandle)
        {
            NativeMethods.SetParentHandle(childHandle, newParentHandle);
        }

        public override bool UnLoadObjectInCollection(int ObjectHandle)
        {
            return NativeMethods.UnLoadObjectInCollection(ObjectHandle);
        }

        public override bool LoadObjectInCollection(int ObjectHandle, out IntPtr Result)
        {
            return NativeMethods.LoadObjectInCollection(ObjectHandle, out Result);
        }

        public override void PushCtlIndex(int globalComponentIsn)
        {
            NativeMethods.PushCtlIndex(globalComponentIsn);
        }

        public override void PopCtlIndex()
        {
            NativeMethods.PopCtlIndex();
        }

        public override bool Close(int ObjectHandle)
        {
            return NativeMethods.Close(ObjectHandle);
        }

        public override bool Save(int ObjectHandle)
        {
            return NativeMethods.Save(ObjectHandle);
        }

        public override void StateSave(int ObjectHandle, bool allTasks)
        {
            NativeMethods.StateSave(ObjectHandle, allTasks);
        }

        public override void StateRestore(int ObjectHandle)
        {
            NativeMethods.StateRestore(ObjectHandle);
        }

        public override void StateDrop(int ObjectHandle)
        {
            NativeMethods.StateDrop(ObjectHandle);
        }

        public override bool StateIsModified(int ObjectHandle)
        {
            return NativeMethods.StateIsModified(ObjectHandle);
        }

        public override bool TryToSaveFile(int ObjectHandle, out IntPtr pathToFile)
        {
            return NativeMethods.TryToSaveFile(ObjectHandle, out pathToFile);
        }

        public override void ShowOldColorsDialog(int windowHandle, int colType, ref IntPtr colorItem)
        {
            NativeMethods.ShowOldColorsDialog(windowHandle, colType, ref colorItem);
        }

        public override bool ShowOldDialogForProperty(int windowHandle, int ObjectHandle, int isn, int propType)
        {
            return NativeMethods.ShowOldDialogForProperty(windowHandle, ObjectHandle, isn, propType);
        }

        public override void GenerateProgram(APG_ITEM apg)
        {
            NativeMethods.GenerateProgram(apg);
        }

        public override void StopProgram()
        {
            NativeMethods.StopProgram();
        }

        public override void RunProgram(int isn)
        {
            NativeMethods.RunProgram(isn);
        }

        public override void GenerateExecutionPropertiesForWebClient(string outputDirPath)
        {
            NativeMethods.GenerateExecutionPropertiesForWebClient(outputDirPath);
        }

        public override void SetMobileDefaultFormSize(int ObjectHandle, int formIsn)
        {
            NativeMethods.SetMobileDefaultFormSize(ObjectHandle, formIsn);
        }

        public override void UpdateHybridStudioDummyWindow(int ObjectHandle, int dspIsn)
        {
            NativeMethods.UpdateHybridStudioDummyWindow(ObjectHandle, dspIsn);
        }

        public override int CreateControl(int ObjectHandle, int controlType, ControlSubType controlSubType, int afterIsn, int parentIsn, int x, int y, int width, int height, byte layer, bool isTableHeaderChild, COMPLEX_ISN model)
        {
            return NativeMethods.CreateControl(ObjectHandle, controlType, controlSubType, afterIsn, parentIsn, x, y, width, height, layer, isTableHeaderChild, model);
        }

        public override int DeleteControl(int ObjectHandle, int controlIsn)
        {
            return NativeMethods.DeleteControl(ObjectHandle, controlIsn);
        }

        public override int DeleteControls(int objectHandle, IntPtr controlIsns, int controlCount)
        {
            return NativeMethods.DeleteControls(objectHandle, controlIsns, controlCount);
        }

        public override int AddColumn(int ObjectHandle, int layer, IntPtr name, int initialWidth)
        {
            return NativeMethods.AddColumn(ObjectHandle, layer, name, initialWidth);
        }

        public override void CreateRowEditingButtons(int ObjectHandle)
        {
            NativeMethods.CreateRowEditingButtons(ObjectHandle);
        }

        public override void AttachControls(int ObjectHandle, int parentIsn, IntPtr childIsns, int childCount, int layer, bool considerAsTableHeaderChild)
        {
            NativeMethods.AttachControls(ObjectHandle, parentIsn, childIsns, childCount, layer, considerAsTableHeaderChild);
        }

        public override void AddControlsInContainer(int ObjectHandle, int parentIsn, int layer, IntPtr childIsns, IntPtr locations, int count)
        {
            NativeMethods.AddControlsInContainer(ObjectHandle, parentIsn, layer, childIsns, locations, count);
        }

        public override void DetachControls(int ObjectHandle, IntPtr childIsns, int childCount)
        {
            NativeMethods.DetachControls(ObjectHandle, childIsns, childCount);
        }

        public override void ChangeControlZOrder(int ObjectHandle, int childIsn, int newOrder)
        {
            NativeMethods.ChangeControlZOrder(ObjectHandle, childIsn, newOrder);
        }

        public override void FitControlsSize(int ObjectHandle, IntPtr controls, int count, bool fromFitControlSizeMenu)
        {
            NativeMethods.FitControlsSize(ObjectHandle, controls, count, fromFitControlSizeMenu);
        }

        public override IntPtr CopyControls(int ObjectHandle, IntPtr controls, int count, out IntPtr Result)
        {
            return NativeMethods.CopyControls(ObjectHandle, controls, count, out Result);
        }

        public override bool PasteControls(int ObjectHandle, IntPtr dataHandle, int xy, int containerIsn, int layer, out IntPtr Result)
        {
            return NativeMethods.PasteControls(ObjectHandle, dataHandle, xy, containerIsn, layer, out Result);
        }

        public override bool CanPasteControls(int ObjectHandle, IntPtr dataHandle)
        {
            return NativeMethods.CanPasteControls(ObjectHandle, dataHandle);
        }

        public override void SaveUndoData(int ObjectHandle, IntPtr controls, int count)
        {
            NativeMethods.SaveUndoData(ObjectHandle, controls, count);
        }

        public override int DoUndoRedo(int ObjectHandle, UndoRedoAction action, out IntPtr controls)
        {
            return NativeMethods.DoUndoRedo(ObjectHandle, action, out controls);
        }

        public override int CreateNewControlForVariable(int objectHandle, int x, int y, IntPtr variableInfo, int parentIsn, int modelType, ControlSubType controlSubType, bool isShiftKeyPressed, byte layer, out IntPtr controlIsnArrayPtr, bool createAsTableHeaderChild)
        {
            return NativeMethods.CreateNewControlForVariable(objectHandle, x, y, variableInfo, parentIsn, modelType, controlSubType, isShiftKeyPressed, layer, out controlIsnArrayPtr, createAsTableHeaderChild);
        }

        public override int GetViewFieldIndex(int objHandle, int nodeIsn)
        {
            return NativeMethods.GetViewFieldIndex(objHandle, nodeIsn);
        }

        public override void ExecuteIncludeInView(int objHandle, int nodeIsn)
        {
            NativeMethods.ExecuteIncludeInView(objHandle, nodeIsn);
        }

        public override void ExecuteExcludeFromView(int objHandle, int nodeIsn)
        {
            NativeMethods.ExecuteExcludeFromView(objHandle, nodeIsn);
        }

        public override void DbhInit()
        {
            NativeMethods.DbhInit();
        }

        public override void DbhCleanUp()
        {
            NativeMethods.DbhCleanUp();
        }

        public override void OnEnterDbColumns(int objHandle)
        {
            NativeMethods.OnEnterDbColumns(objHandle);
        }

        public override void OnLeaveDbColumns(int objHandle)
        {
            NativeMethods.OnLeaveDbColumns(objHandle);
        }

        public override void OnDbhSelectedIndexChanged(int objectHandle, int DbhIsn)
        {
            NativeMethods.OnDbhSelectedIndexChanged(objectHandle, DbhIsn);
        }

        public override void OnDbhSelectionChanged(int objectHandle, int DbhIsn)
        {
            NativeMethods.OnDbhSelectionChanged(objectHandle, DbhIsn);
        }

        public override void OnEnterDbIndexes(int objHandle)
        {
            NativeMethods.OnEnterDbIndexes(objHandle);
        }

        public override void OnLeaveDbIndexes(int objHandle)
        {
            NativeMethods.OnLeaveDbIndexes(objHandle);
        }

        public override void OnEnterDbForeignKeys(int objHandle)
        {
            NativeMethods.OnEnterDbForeignKeys(objHandle);
        }

        public override void OnLeaveDbForeignKeys(int objHandle)
        {
            NativeMethods.OnLeaveDbForeignKeys(objHandle);
        }

        public override void DbhColumnsStorageCheck(int objectHandle, int objectIsn, int fldStorage, int fldLength, out IntPtr messageInfo)
        {
            NativeMethods.DbhColumnsStorageCheck(objectHandle, objectIsn, fldStorage, fldLength, out messageInfo);
        }

        public override void OnDbhFldModelChangeSynchronizePropertiesToFld(int objectHandle, int objectIsn)
        {
            NativeMethods.OnDbhFldModelChangeSynchronizePropertiesToFld(objectHandle, objectIsn);
        }

        public override void SynchronizePropertiesToFld(int objectHandle, int objectIsn, int propType)
        {
            NativeMethods.SynchronizePropertiesToFld(objectHandle, objectIsn, propType);
        }

        public override bool Reload(int ObjectHandle, bool partial, out IntPtr Result)
        {
            return NativeMethods.Reload(ObjectHandle, partial, out Result);
        }

        public override bool Hybrid_CRF_SearchTextInStr([MarshalAs(UnmanagedType.LPWStr)] string str, [MarshalAs(UnmanagedType.LPWStr)] string str2Search, out int offeset, out int len)
        {
            return NativeMethods.Hybrid_CRF_SearchTextInStr(str, str2Search, out offeset, out len);
        }

        public override void Hybrid_CRF_Error(int errorMsg, int replaceStatus)
        {
            NativeMethods.Hybrid_CRF_Error(errorMsg, replaceStatus);
        }

        public override void Hybrid_OnAfterReplace(int replaceStatus)
        {
            NativeMethods.Hybrid_OnAfterReplace(replaceStatus);
        }

        public override void Hybrid_CRF_ReplaceVarSet(int crfOpeationStatus)
        {
            NativeMethods.Hybrid_CRF_ReplaceVarSet(crfOpeationStatus);
        }

        public override int GetCount(int ObjectHandle)
        {
            return NativeMethods.GetCount(ObjectHandle);
        }

        public override void ReInitSpecificDataInDll(int ObjectHandle)
        {
            NativeMethods.ReInitSpecificDataInDll(ObjectHandle);
        }

        public override int GetKeys(int ObjectHandle, out IntPtr keys)
        {
            return NativeMethods.GetKeys(ObjectHandle, out keys);
        }

        public override bool GetLine(int ObjectHandle, int isn, out IntPtr line)
        {
            return NativeMethods.GetLine(ObjectHandle, isn, out line);
        }

        public override int GetLines(int ObjectHandle, out IntPtr lines)
        {
            return NativeMethods.GetLines(ObjectHandle, out lines);
        }

        public override bool GetData(int ObjectHandle, out IntPtr line)
        {
            return NativeMethods.GetData(ObjectHandle, out line);
        }

        public override int DeleteLine(int ObjectHandle, int Isn, out IntPtr ReturnResult)
        {
            return NativeMethods.DeleteLine(ObjectHandle, Isn, out ReturnResult);
        }

        public override int CreateLine(int ObjectHandle, int AfterIsn, int inHeaderIsn)
        {
            return NativeMethods.CreateLine(ObjectHandle, AfterIsn, inHeaderIsn);
        }

        public override int GoToObject(int ObjectHandle, int isn)
        {
            return NativeMethods.GoToObject(ObjectHandle, isn);
        }

        public override int GethWndChildOfIntegrationPane(int ObjectHandle)
        {
            return NativeMethods.GethWndChildOfIntegrationPane(ObjectHandle);
        }

        public override void SetDummyhWndChildOfIntegrationPane(int ObjectHandle, int dummyHwnd)
        {
            NativeMethods.SetDummyhWndChildOfIntegrationPane(ObjectHandle, dummyHwnd);
        }

        public override void SetIntegrationPaneOnVSWindow(bool onVS)
        {
            NativeMethods.SetIntegrationPaneOnVSWindow(onVS);
        }

        public override void PrepareOpenIntegrationPanes(int ObjectHandle)
        {
            NativeMethods.PrepareOpenIntegrationPanes(ObjectHandle);
        }

        public override string GetCaptionOfIntegrationPane(int ObjectHandle)
        {
            return Marshal.PtrToStringAnsi(NativeMethods.GetCaptionOfIntegrationPane(ObjectHandle));
        }

        public override void DeactivateIntegrationPane(int ObjectHandle)
        {
            NativeMethods.DeactivateIntegrationPane(ObjectHandle);
        }

        public override void ActivateIntegrationPane(int ObjectHandle)
        {
            NativeMethods.ActivateIntegrationPane(ObjectHandle);
        }

        public override void ExecuteAPG(int ObjectHandle, int formIsn)
        {
            NativeMethods.ExecuteAPG(ObjectHandle, formIsn);
        }

        public override void ExecuteMagicSizeStatus()
        {
            NativeMethods.ExecuteMagicSizeStatus();
        }

        public override bool IsIntegrationPaneVisible(int ObjectHandle)
        {
            return NativeMethods.IsIntegrationPaneVisible(ObjectHandle);
        }

        public override void DeactivateAllIntegrationPanes()
        {
            NativeMethods.DeactivateAllIntegrationPanes();
        }

        public override void CreateNewSubTask(int ObjectHandle, int afterTaskIndex, int ditIsn, int dspIsn, int dspTaskIsn)
        {
            NativeMethods.CreateNewSubTask(ObjectHandle, afterTaskIndex, ditIsn, dspIsn, dspTaskIsn);
        }

        public override int CreateSpecialObject(int ObjectHandle, IntPtr extraData)
        {
            return NativeMethods.CreateSpecialObject(ObjectHandle, extraData);
        }

        public override void ExecuteGotoObjectCommand(IntPtr extraData, int formIsn, int ditIsn)
        {
            NativeMethods.ExecuteGotoObjectCommand(extraData, formIsn, ditIsn);
        }

        public override bool IsGotoObjectCommandEnable()
        {
            return NativeMethods.IsGotoObjectCommandEnable();
        }

        public override bool IsReturnFromObjectCommandEnable()
        {
            return NativeMethods.IsReturnFromObjectCommandEnable();
        }

        public override void ExecuteReturnFromObjectCommand()
        {
            NativeMethods.ExecuteReturnFromObjectCommand();
        }

        public override int CreateEventArgument(int breakIsn)
        {
            return NativeMethods.CreateEventArgument(breakIsn);
        }

        public override void HasBeenModified(int ObjectHandle, bool isMod)
        {
            NativeMethods.HasBeenModified(ObjectHandle, isMod);
        }

        public override ReturnValue UpdateLine(int ObjectHandle, ref IntPtr line, out IntPtr ReturnResult)
        {
            return NativeMethods.UpdateLine(ObjectHandle, ref line, out ReturnResult);
        }

        public override bool OpenChildCollection(int parentHandle, int childHandle, int parentIsn, int childType, out IntPtr returnResult)
        {
            return NativeMethods.OpenChildCollection(parentHandle, childHandle, parentIsn, childType, out returnResult);
        }

        public override void HandlePropertyChanged(int ObjectHandle, ref IntPtr line, ref IntPtr newValue, ref IntPtr oldValue, string propName, out IntPtr returnResult)
        {
            NativeMethods.HandlePropertyChanged(ObjectHandle, ref line, ref newValue, ref oldValue, propName, out returnResult);
        }

        public override void CancelProgressBarOperation(bool cancelOperation)
        {
            NativeMethods.CancelProgressBarOperation(cancelOperation);
        }

        public override void Export(char ExportType, string FileName, int RangeFrom, int RangeTo, bool WithModel, out IntPtr ReturnResult)
        {
            NativeMethods.Export(ExportType, FileName, RangeFrom, RangeTo, WithModel, out ReturnResult);
        }

        public override void Import(string ImportFileName, out IntPtr returnResult)
        {
            NativeMethods.Import(ImportFileName, out returnResult);
        }

        public override void RegisterCallbacks(CallbackType callbackType, int callbackCnt, IntPtr callbackPtrsArray)
        {
            NativeMethods.RegisterCallbacks(callbackType, callbackCnt, callbackPtrsArray);
        }

        public override void UnRegisterCallbacks(CallbackType callbackType)
        {
            NativeMethods.UnRegisterCallbacks(callbackType);
        }

        public override bool TranslateStringWithLogicalNames(string OrgString, StringBuilder ResultString)
        {
            return NativeMethods.TranslateStringWithLogicalNames(OrgString, ResultString);
        }

        public override bool TranslateStringWithLanguage(IntPtr OrgString, out IntPtr ResultString)
        {
            return NativeMethods.TranslateStringWithLanguage(OrgString, out ResultString);
        }

        public override void PictureToPic(char attr, IntPtr picture, IntPtr pic, IntPtr sample, int sampleSize, bool disableMask)
        {
            NativeMethods.PictureToPic(attr, picture, pic, sample, sampleSize, disableMask);
        }

        public override void PicToPicture(char attr, IntPtr picture, IntPtr pic, IntPtr sample)
        {
            NativeMethods.PicToPicture(attr, picture, pic, sample);
        }

        public override bool CreateCabinetFile(string FileName)
        {
            return NativeMethods.CreateCabinetFile(FileName);
        }

        public override void MoveItemToFolder(int hdl, int ItemIsn, int FolderIsn)
        {
            NativeMethods.MoveItemToFolder(hdl, ItemIsn, FolderIsn);
        }

        public override void PerformLogicHeaderAction(int handle, ref IntPtr line, LogicHeaderAction logicHeaderAction)
        {
            NativeMethods.PerformLogicHeaderAction(handle, ref line, logicHeaderAction);
        }

        public override int LineManipulation(int ObjectHandle, int lineManipulationType, IntPtr afterElementIsn, int inHeaderIsn, IntPtr lineManipulationRange, int lineManipulationRangeCount)
        {
            return NativeMethods.LineManipulation(ObjectHandle, lineManipulationType, afterElementIsn, inHeaderIsn, lineManipulationRange, lineManipulationRangeCount);
        }

        public override void PerformDataCollectionAction(DataCollectionAction action, int objectHandle, ref IntPtr extraData, out IntPtr returnResult)
        {
            NativeMethods.PerformDataCollectionAction(action, objectHandle, ref extraData, out returnResult);
        }

        public override bool ReloadXmlDefinition(int dbhIsn, bool replaceRelatedViews)
        {
            return NativeMethods.ReloadXmlDefinition(dbhIsn, replaceRelatedViews);
        }

        public override bool OpenHelpWindow(int ObjectHandle, int isn, int propId, bool isPickList, IntPtr currentText)
        {
            return NativeMethods.OpenHelpWindow(ObjectHandle, isn, propId, isPickList, currentText);
        }

        public override int Hybrid_GetReplaceIndex()
        {
            return NativeMethods.Hybrid_GetReplaceIndex();
        }

        public override void OpenDirectHelpWindow(int HelpWindowId, bool isPickList, int itemId)
        {
            NativeMethods.OpenDirectHelpWindow(HelpWindowId, isPickList, itemId);
        }

        public override bool UnLoadProgramFromTASKINFOPTR(int ObjectHandle)
        {
            return NativeMethods.UnLoadProgramFromTASKINFOPTR(ObjectHandle);
        }

        public override bool LoadProgramToTASKINFOPTRAndCache(int ObjectHandle)
        {
            return NativeMethods.LoadProgramToTASKINFOPTRAndCache(ObjectHandle);
        }

        public override void ChangeAutomaticZOrTabOrder(int objectHandle)
        {
            NativeMethods.ChangeAutomaticZOrTabOrder(objectHandle);
        }

        public override bool IsDotNetTypeAssignable(IntPtr mgAttrItemTo, IntPtr mgAttrItemFrom)
        {
            return NativeMethods.IsDotNetTypeAssignable(mgAttrItemTo, mgAttrItemFrom);
        }

        public override IntPtr GetDotNetMemberType(IntPtr objectType, IntPtr memberName)
        {
            return NativeMethods.GetDotNetMemberType(objectType, memberName);
        }

        public override bool IsDotNetTypeControl(IntPtr typeName)
        {
            return NativeMethods.IsDotNetTypeControl(typeName);
        }

        public override void ParseExpressionText(IntPtr str, out IntPtr result)
        {
            NativeMethods.ParseExpressionText(str, out result);
        }

        public override int FindExistingExpression(int ObjectHandle, [MarshalAs(UnmanagedType.LPWStr)] string str)
        {
            return NativeMethods.FindExistingExpression(ObjectHandle, str);
        }

        public override void SetCurrentTaskAsActive(int ObjectHandle)
        {
            NativeMethods.SetCurrentTaskAsActive(ObjectHandle);
        }

        public override void GetAutoCompletionList(IntPtr str, out IntPtr result)
        {
            NativeMethods.GetAutoCompletionList(str, out result);
        }

        public override IntPtr GetFunctionSignatureText(IntPtr str)
        {
            return NativeMethods.GetFunctionSignatureText(str);
        }

        public override IntPtr GetRtfFromText(int ObjectHandle, IntPtr str)
        {
            return NativeMethods.GetRtfFromText(ObjectHandle, str);
        }

        public override IntPtr GetFunctionGroups()
        {
            return NativeMethods.GetFunctionGroups();
        }

        public override IntPtr GetFunctionDetails()
        {
            return NativeMethods.GetFunctionDetails();
        }

        public override int GetHandlingInfoState()
        {
            return NativeMethods.GetHandlingInfoState();
        }

        public override void ReorderControls(int ObjectHandle)
        {
            NativeMethods.ReorderControls(ObjectHandle);
        }

        public override void FindMagicObject(int ObjectHandle, int isn)
        {
            NativeMethods.FindMagicObject(ObjectHandle, isn);
        }

        public override void SetIsTaskNotEmpty(int ObjectHandle)
        {
            NativeMethods.SetIsTaskNotEmpty(ObjectHandle);
        }

        public override IntPtr GetInternalEventsParameters(int eventCode)
        {
            return NativeMethods.GetInternalEventsParameters(eventCode);
        }

        public override void ExecuteFitToFormCommand(int objecthanlde, int isn)
        {
            NativeMethods.ExecuteFitToFormCommand(objecthanlde, isn);
        }

        public override int GetVariableLines(int ObjectHandle, out IntPtr result)
        {
            return NativeMethods.GetVariableLines(ObjectHandle, out result);
        }

        public override void UpdateSameClassForm(int propertiesParentHandle, int isn)
        {
            NativeMethods.UpdateSameClassForm(propertiesParentHandle, isn);
        }

        public override void GetExpandedFormat(int objectHandle, int controlIsn, IntPtr picture)
        {
            NativeMethods.GetExpandedFormat(objectHandle, controlIsn, picture);
        }

        public override long GetLocalDefValLong(int modelType, int propType)
        {
            return NativeMethods.GetLocalDefValLong(modelType, propType);
        }

        public override void ShowRecentWebGenerationLog()
        {
            NativeMethods.ShowRecentWebGenerationLog();
        }

        public override IValidation Validation
        {
            get { return validation; }
        }

        #endregion Methods

        #region ValidationImports

        /// <summary>
        /// The checker's calls into the engine.
        /// </summary>
        private class ValidationImports : IValidation
        {
            public IntPtr ExpCompatible(int ObjectHandle, int isn, IntPtr mgAttrItem)
            {
                return NativeMethods.ExpCompatible(ObjectHandle, isn, mgAttrItem);
            }

            public char ExpAttr(int ObjectHandle, int expressionIndex, out IntPtr result)
            {
                return NativeMethods.ExpAttr(ObjectHandle, expressionIndex, out result);
            }

            public bool CheckCallProgram(int isn)
            {
                return NativeMethods.CheckCallProgram(isn);
            }

            public void ChkExpRTFResult(int ObjectHandle, int expIdx, int isRTFEdit, int caseAllowed, IntPtr mgAttrItem, out IntPtr result)
            {
                NativeMethods.ChkExpRTFResult(ObjectHandle, expIdx, isRTFEdit, caseAllowed, mgAttrItem, out result);
            }

            public bool ExpMustExecOnClient(int ObjectHandle, int expressionIsn)
            {
                return NativeMethods.ExpMustExecOnClient(ObjectHandle, expressionIsn);
            }

            public void CheckerInitialize(int ObjectHandle)
            {
                NativeMethods.CheckerInitialize(ObjectHandle);
            }

            public void CheckerTerminate(int ObjectHandle)
            {
                NativeMethods.CheckerTerminate(ObjectHandle);
            }

            public int GetUnusedExpressionIndices(int ObjectHandle, out IntPtr unusedExpIndicesPtr)
            {
                return NativeMethods.GetUnusedExpressionIndices(ObjectHandle, out unusedExpIndicesPtr);
            }
        }

        #endregion ValidationImports

        #region NativeMethods

        private static class NativeMethods
        {
            [DllImport(EngineDll)]
            internal static extern void CheckOutObject(string Comment, int ObjectType);

            [DllImport(EngineDll)]
            internal static extern void CheckInObject(string Comment, bool LeaveCheckedOut, int ObjectType);

            [DllImport(EngineDll)]
            internal static extern bool IsVersionControlSupport();

            [DllImport(EngineDll)]
            internal static extern bool IsObjectCheckedOut();

            [DllImport(EngineDll)]
            internal static extern bool SupportsCommentOnCheckOut();

            [DllImport(EngineDll)]
            internal static extern bool SupportsCommentOnCheckIn();

            [DllImport(EngineDll)]
            internal static extern bool OpenTree(int SecondaryObjectHandle, int SecondaryType, int ParentElementType, int ParentElementIsn);

            [DllImport(EngineDll)]
            internal static extern bool CloseTree(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern bool InsertNode(int ObjectHandle, int index, bool isRoot);

            [DllImport(EngineDll)]
            internal static extern bool LeaveNode(int ObjectHandle, bool isRoot, bool freeHybridStudioTemporaryLoaded, IntPtr extraData);

            [DllImport(EngineDll)]
            internal static extern bool GetNodeData(int ObjectHandle, out IntPtr line);

            [DllImport(EngineDll)]
            internal static extern bool SetNodeData(int ObjectHandle, IntPtr line, IntPtr newVal);

            [DllImport(EngineDll)]
            internal static extern int GetChildrenCount(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern bool CreateChildNode(int ObjectHandle, IntPtr parentNodeInfo, IntPtr defaultNodeValue, out IntPtr childNodeInfo);

            [DllImport(EngineDll)]
            internal static extern bool CreateParentNode(int ObjectHandle, IntPtr childNodeInfo, int childNodeHashCode, IntPtr defaultNodeValue, out IntPtr parentNodeInfo);

            [DllImport(EngineDll)]
            internal static extern bool DeleteNode(int ObjectHandle, IntPtr parentNodeInfo, int nodeIndexInParent);

            [DllImport(EngineDll)]
            internal static extern bool CopyNode(int ObjectHandle, IntPtr nodeInfo);

            [DllImport(EngineDll)]
            internal static extern bool CutNode(int ObjectHandle, IntPtr nodeInfo);

            [DllImport(EngineDll)]
            internal static extern bool IsInCutState(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void ResetIsInCutState(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern bool PasteNode(int ObjectHandle, int pasteType, IntPtr nodeInfo, out IntPtr newRootPastedNode);

            [DllImport(EngineDll)]
            internal static extern bool IsCopyAllowed(int ObjectHandle, IntPtr nodeInfo, out IntPtr returnResult);

            [DllImport(EngineDll)]
            internal static extern bool IsCutAllowed(int ObjectHandle, IntPtr nodeInfo, out IntPtr returnResult);

            [DllImport(EngineDll)]
            internal static extern bool IsPasteAllowed(int ObjectHandle, IntPtr nodeInfo, int pasteType, out IntPtr returnResult);

            [DllImport(EngineDll)]
            internal static extern bool RefreshNodeData(int ObjectHandle, IntPtr NodeInfo, out IntPtr result);

            [DllImport(EngineDll)]
            internal static extern void SetExpressionEditorOpenOnFormEditor(bool val);

            [DllImport(EngineDll)]
            internal static extern void SetOnVisualStudioPickListDialog(bool set);

            [DllImport(EngineDll)]
            internal static extern void FocuseOnOldStudio();

            [DllImport(EngineDll)]
            internal static extern void PutActionToQueue(int action, int param);

            [DllImport(EngineDll)]
            internal static extern void SendMessageToOldStudio(int msg, int wParam, int lParam);

            [DllImport(EngineDll)]
            internal static extern void RestoreStateBeforeOpenFormDesigner(bool dropState);

            [DllImport(EngineDll)]
            internal static extern void getUnLimitedString(ref IntPtr str);

            [DllImport(EngineDll)]
            internal static extern void getLimitedString(StringBuilder str);

            [DllImport(EngineDll)]
            internal static extern void getInt(ref short str);

            [DllImport(EngineDll)]
            internal static extern IntPtr getUnicodeString();

            [DllImport(EngineDll)]
            internal static extern void TestMessageInfo(out IntPtr Result);

            [DllImport(EngineDll)]
            internal static extern bool StudioDllInit(string lpszCmdParam, out IntPtr iDotNetService);

            [DllImport(EngineDll)]
            internal static extern bool StudioDllInitThread();

            [DllImport(EngineDll)]
            internal static extern void StudioDllClean();

            [DllImport(EngineDll)]
            internal static extern bool CreateNewProject(string EdpFileName);

            [DllImport(EngineDll)]
            internal static extern IntPtr OpenProjectPhase1(string EdpFileName);

            [DllImport(EngineDll)]
            internal static extern IntPtr OpenProjectPhase2(string EdpFileName, IntPtr messageInfo);

            [DllImport(EngineDll)]
            internal static extern void CloseProject();

            [DllImport(EngineDll)]
            internal static extern void LoadPrintAttributeCollection();

            [DllImport(EngineDll)]
            internal static extern void UpdateMobileDesignMode(bool active, bool shouldSaveToFile);

            [DllImport(EngineDll)]
            internal static extern IntPtr CheckVersionAndComponentLoaded(out bool isDefaultComponentLoaded);

            [DllImport(EngineDll)]
            internal static extern void StartMigration(bool shouldAddUserFuncComponent);

            [DllImport(EngineDll)]
            internal static extern bool Open(int ObjectHandle, int ObjectType);

            [DllImport(EngineDll)]
            internal static extern bool OpenSecondary(int SecondaryObjectHandle, int PrimaryType, int SecondaryType);

            [DllImport(EngineDll)]
            internal static extern bool OpenObjectInCollection(int hdl, int PrimaryType, int IsnObject);

            [DllImport(EngineDll)]
            internal static extern bool OpenAndLoadObjectInCollection(int PrimaryObjectHandle, int PrimaryType, int PrimaryIsn, out IntPtr Result);

            [DllImport(EngineDll)]
            internal static extern bool CloseAndUnLoadObjectInCollection(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void SetParentHandle(int childHandle, int newParentHandle);

            [DllImport(EngineDll)]
            internal static extern bool UnLoadObjectInCollection(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern bool LoadObjectInCollection(int ObjectHandle, out IntPtr Result);

            [DllImport(EngineDll)]
            internal static extern void PushCtlIndex(int globalComponentIsn);

            [DllImport(EngineDll)]
            internal static extern void PopCtlIndex();

            [DllImport(EngineDll)]
            internal static extern bool Close(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern bool Save(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void StateSave(int ObjectHandle, bool allTasks);

            [DllImport(EngineDll)]
            internal static extern void StateRestore(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void StateDrop(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern bool StateIsModified(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern bool TryToSaveFile(int ObjectHandle, out IntPtr pathToFile);

            [DllImport(EngineDll)]
            internal static extern void ShowOldColorsDialog(int windowHandle, int colType, ref IntPtr colorItem);

            [DllImport(EngineDll)]
            internal static extern bool ShowOldDialogForProperty(int windowHandle, int ObjectHandle, int isn, int propType);

            [DllImport(EngineDll)]
            internal static extern void GenerateProgram(APG_ITEM apg);

            [DllImport(EngineDll)]
            internal static extern void StopProgram();

            [DllImport(EngineDll)]
            internal static extern void RunProgram(int isn);

            [DllImport(EngineDll)]
            internal static extern void GenerateExecutionPropertiesForWebClient(string outputDirPath);

            [DllImport(EngineDll)]
            internal static extern void SetMobileDefaultFormSize(int ObjectHandle, int formIsn);

            [DllImport(EngineDll)]
            internal static extern void UpdateHybridStudioDummyWindow(int ObjectHandle, int dspIsn);

            [DllImport(EngineDll)]
            internal static extern int CreateControl(int ObjectHandle, int controlType, ControlSubType controlSubType, int afterIsn, int parentIsn, int x, int y, int width, int height, byte layer, bool isTableHeaderChild, COMPLEX_ISN model);

            [DllImport(EngineDll)]
            internal static extern int DeleteControl(int ObjectHandle, int controlIsn);

            [DllImport(EngineDll)]
            internal static extern int DeleteControls(int objectHandle, IntPtr controlIsns, int controlCount);

            [DllImport(EngineDll)]
            internal static extern int AddColumn(int ObjectHandle, int layer, IntPtr name, int initialWidth);

            [DllImport(EngineDll)]
            internal static extern void CreateRowEditingButtons(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void AttachControls(int ObjectHandle, int parentIsn, IntPtr childIsns, int childCount, int layer, bool considerAsTableHeaderChild);

            [DllImport(EngineDll)]
            internal static extern void AddControlsInContainer(int ObjectHandle, int parentIsn, int layer, IntPtr childIsns, IntPtr locations, int count);

            [DllImport(EngineDll)]
            internal static extern void DetachControls(int ObjectHandle, IntPtr childIsns, int childCount);

            [DllImport(EngineDll)]
            internal static extern void ChangeControlZOrder(int ObjectHandle, int childIsn, int newOrder);

            [DllImport(EngineDll)]
            internal static extern void FitControlsSize(int ObjectHandle, IntPtr controls, int count, bool fromFitControlSizeMenu);

            [DllImport(EngineDll)]
            internal static extern IntPtr CopyControls(int ObjectHandle, IntPtr controls, int count, out IntPtr Result);

            [DllImport(EngineDll)]
            internal static extern bool PasteControls(int ObjectHandle, IntPtr dataHandle, int xy, int containerIsn, int layer, out IntPtr Result);

            [DllImport(EngineDll)]
            internal static extern bool CanPasteControls(int ObjectHandle, IntPtr dataHandle);

            [DllImport(EngineDll)]
            internal static extern void SaveUndoData(int ObjectHandle, IntPtr controls, int count);

            [DllImport(EngineDll)]
            internal static extern int DoUndoRedo(int ObjectHandle, UndoRedoAction action, out IntPtr controls);

            [DllImport(EngineDll)]
            internal static extern int CreateNewControlForVariable(int objectHandle, int x, int y, IntPtr variableInfo, int parentIsn, int modelType, ControlSubType controlSubType, bool isShiftKeyPressed, byte layer, out IntPtr controlIsnArrayPtr, bool createAsTableHeaderChild);

            [DllImport(EngineDll)]
            internal static extern int GetViewFieldIndex(int objHandle, int nodeIsn);

            [DllImport(EngineDll)]
            internal static extern void ExecuteIncludeInView(int objHandle, int nodeIsn);

            [DllImport(EngineDll)]
            internal static extern void ExecuteExcludeFromView(int objHandle, int nodeIsn);

            [DllImport(EngineDll)]
            internal static extern void DbhInit();

            [DllImport(EngineDll)]
            internal static extern void DbhCleanUp();

            [DllImport(EngineDll)]
            internal static extern void OnEnterDbColumns(int objHandle);

            [DllImport(EngineDll)]
            internal static extern void OnLeaveDbColumns(int objHandle);

            [DllImport(EngineDll)]
            internal static extern void OnDbhSelectedIndexChanged(int objectHandle, int DbhIsn);

            [DllImport(EngineDll)]
            internal static extern void OnDbhSelectionChanged(int objectHandle, int DbhIsn);

            [DllImport(EngineDll)]
            internal static extern void OnEnterDbIndexes(int objHandle);

            [DllImport(EngineDll)]
            internal static extern void OnLeaveDbIndexes(int objHandle);

            [DllImport(EngineDll)]
            internal static extern void OnEnterDbForeignKeys(int objHandle);

            [DllImport(EngineDll)]
            internal static extern void OnLeaveDbForeignKeys(int objHandle);

            [DllImport(EngineDll)]
            internal static extern void DbhColumnsStorageCheck(int objectHandle, int objectIsn, int fldStorage, int fldLength, out IntPtr messageInfo);

            [DllImport(EngineDll)]
            internal static extern void OnDbhFldModelChangeSynchronizePropertiesToFld(int objectHandle, int objectIsn);

            [DllImport(EngineDll)]
            internal static extern void SynchronizePropertiesToFld(int objectHandle, int objectIsn, int propType);

            [DllImport(EngineDll)]
            internal static extern bool Reload(int ObjectHandle, bool partial, out IntPtr Result);

            [DllImport(EngineDll)]
            internal static extern bool Hybrid_CRF_SearchTextInStr([MarshalAs(UnmanagedType.LPWStr)] string str, [MarshalAs(UnmanagedType.LPWStr)] string str2Search, out int offeset, out int len);

            [DllImport(EngineDll)]
            internal static extern void Hybrid_CRF_Error(int errorMsg, int replaceStatus);

            [DllImport(EngineDll)]
            internal static extern void Hybrid_OnAfterReplace(int replaceStatus);

            [DllImport(EngineDll)]
            internal static extern void Hybrid_CRF_ReplaceVarSet(int crfOpeationStatus);

            [DllImport(EngineDll)]
            internal static extern int GetCount(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void ReInitSpecificDataInDll(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern int GetKeys(int ObjectHandle, out IntPtr keys);

            [DllImport(EngineDll)]
            internal static extern bool GetLine(int ObjectHandle, int isn, out IntPtr line);

            [DllImport(EngineDll)]
            internal static extern int GetLines(int ObjectHandle, out IntPtr lines);

            [DllImport(EngineDll)]
            internal static extern bool GetData(int ObjectHandle, out IntPtr line);

            [DllImport(EngineDll)]
            internal static extern int DeleteLine(int ObjectHandle, int Isn, out IntPtr ReturnResult);

            [DllImport(EngineDll)]
            internal static extern int CreateLine(int ObjectHandle, int AfterIsn, int inHeaderIsn);

            [DllImport(EngineDll)]
            internal static extern int GoToObject(int ObjectHandle, int isn);

            [DllImport(EngineDll)]
            internal static extern int GethWndChildOfIntegrationPane(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void SetDummyhWndChildOfIntegrationPane(int ObjectHandle, int dummyHwnd);

            [DllImport(EngineDll)]
            internal static extern void SetIntegrationPaneOnVSWindow(bool onVS);

            [DllImport(EngineDll)]
            internal static extern void PrepareOpenIntegrationPanes(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern IntPtr GetCaptionOfIntegrationPane(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void DeactivateIntegrationPane(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void ActivateIntegrationPane(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void ExecuteAPG(int ObjectHandle, int formIsn);

            [DllImport(EngineDll)]
            internal static extern void ExecuteMagicSizeStatus();

            [DllImport(EngineDll)]
            internal static extern bool IsIntegrationPaneVisible(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void DeactivateAllIntegrationPanes();

            [DllImport(EngineDll)]
            internal static extern void CreateNewSubTask(int ObjectHandle, int afterTaskIndex, int ditIsn, int dspIsn, int dspTaskIsn);

            [DllImport(EngineDll)]
            internal static extern int CreateSpecialObject(int ObjectHandle, IntPtr extraData);

            [DllImport(EngineDll)]
            internal static extern void ExecuteGotoObjectCommand(IntPtr extraData, int formIsn, int ditIsn);

            [DllImport(EngineDll)]
            internal static extern bool IsGotoObjectCommandEnable();

            [DllImport(EngineDll)]
            internal static extern bool IsReturnFromObjectCommandEnable();

            [DllImport(EngineDll)]
            internal static extern void ExecuteReturnFromObjectCommand();

            [DllImport(EngineDll)]
            internal static extern int CreateEventArgument(int breakIsn);

            [DllImport(EngineDll)]
            internal static extern void HasBeenModified(int ObjectHandle, bool isMod);

            [DllImport(EngineDll)]
            internal static extern ReturnValue UpdateLine(int ObjectHandle, ref IntPtr line, out IntPtr ReturnResult);

            [DllImport(EngineDll)]
            internal static extern bool OpenChildCollection(int parentHandle, int childHandle, int parentIsn, int childType, out IntPtr returnResult);

            [DllImport(EngineDll)]
            internal static extern void HandlePropertyChanged(int ObjectHandle, ref IntPtr line, ref IntPtr newValue, ref IntPtr oldValue, string propName, out IntPtr returnResult);

            [DllImport(EngineDll)]
            internal static extern void CancelProgressBarOperation(bool cancelOperation);

            [DllImport(EngineDll)]
            internal static extern void Export(char ExportType, string FileName, int RangeFrom, int RangeTo, bool WithModel, out IntPtr ReturnResult);

            [DllImport(EngineDll)]
            internal static extern void Import(string ImportFileName, out IntPtr returnResult);

            [DllImport(EngineDll)]
            internal static extern void RegisterCallbacks(CallbackType callbackType, int callbackCnt, IntPtr callbackPtrsArray);

            [DllImport(EngineDll)]
            internal static extern void UnRegisterCallbacks(CallbackType callbackType);

            [DllImport(EngineDll)]
            internal static extern bool TranslateStringWithLogicalNames(string OrgString, StringBuilder ResultString);

            [DllImport(EngineDll)]
            internal static extern bool TranslateStringWithLanguage(IntPtr OrgString, out IntPtr ResultString);

            [DllImport(EngineDll)]
            internal static extern void PictureToPic(char attr, IntPtr picture, IntPtr pic, IntPtr sample, int sampleSize, bool disableMask);

            [DllImport(EngineDll)]
            internal static extern void PicToPicture(char attr, IntPtr picture, IntPtr pic, IntPtr sample);

            [DllImport(EngineDll)]
            internal static extern bool CreateCabinetFile(string FileName);

            [DllImport(EngineDll)]
            internal static extern void MoveItemToFolder(int hdl, int ItemIsn, int FolderIsn);

            [DllImport(EngineDll)]
            internal static extern void PerformLogicHeaderAction(int handle, ref IntPtr line, LogicHeaderAction logicHeaderAction);

            [DllImport(EngineDll)]
            internal static extern int LineManipulation(int ObjectHandle, int lineManipulationType, IntPtr afterElementIsn, int inHeaderIsn, IntPtr lineManipulationRange, int lineManipulationRangeCount);

            [DllImport(EngineDll)]
            internal static extern void PerformDataCollectionAction(DataCollectionAction action, int objectHandle, ref IntPtr extraData, out IntPtr returnResult);

            [DllImport(EngineDll)]
            internal static extern bool ReloadXmlDefinition(int dbhIsn, bool replaceRelatedViews);

            [DllImport(EngineDll)]
            internal static extern bool OpenHelpWindow(int ObjectHandle, int isn, int propId, bool isPickList, IntPtr currentText);

            [DllImport(EngineDll)]
            internal static extern int Hybrid_GetReplaceIndex();

            [DllImport(EngineDll)]
            internal static extern void OpenDirectHelpWindow(int HelpWindowId, bool isPickList, int itemId);

            [DllImport(EngineDll)]
            internal static extern bool UnLoadProgramFromTASKINFOPTR(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern bool LoadProgramToTASKINFOPTRAndCache(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void ChangeAutomaticZOrTabOrder(int objectHandle);

            [DllImport(EngineDll)]
            internal static extern bool IsDotNetTypeAssignable(IntPtr mgAttrItemTo, IntPtr mgAttrItemFrom);

            [DllImport(EngineDll)]
            internal static extern IntPtr GetDotNetMemberType(IntPtr objectType, IntPtr memberName);

            [DllImport(EngineDll)]
            internal static extern bool IsDotNetTypeControl(IntPtr typeName);

            [DllImport(EngineDll)]
            internal static extern void ParseExpressionText(IntPtr str, out IntPtr result);

            [DllImport(EngineDll)]
            internal static extern int FindExistingExpression(int ObjectHandle, [MarshalAs(UnmanagedType.LPWStr)] string str);

            [DllImport(EngineDll)]
            internal static extern void SetCurrentTaskAsActive(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void GetAutoCompletionList(IntPtr str, out IntPtr result);

            [DllImport(EngineDll)]
            internal static extern IntPtr GetFunctionSignatureText(IntPtr str);

            [DllImport(EngineDll)]
            internal static extern IntPtr GetRtfFromText(int ObjectHandle, IntPtr str);

            [DllImport(EngineDll)]
            internal static extern IntPtr GetFunctionGroups();

            [DllImport(EngineDll)]
            internal static extern IntPtr GetFunctionDetails();

            [DllImport(EngineDll)]
            internal static extern int GetHandlingInfoState();

            [DllImport(EngineDll)]
            internal static extern void ReorderControls(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void FindMagicObject(int ObjectHandle, int isn);

            [DllImport(EngineDll)]
            internal static extern void SetIsTaskNotEmpty(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern IntPtr GetInternalEventsParameters(int eventCode);

            [DllImport(EngineDll)]
            internal static extern void ExecuteFitToFormCommand(int objecthanlde, int isn);

            [DllImport(EngineDll)]
            internal static extern int GetVariableLines(int ObjectHandle, out IntPtr result);

            [DllImport(EngineDll)]
            internal static extern void UpdateSameClassForm(int propertiesParentHandle, int isn);

            [DllImport(EngineDll)]
            internal static extern void GetExpandedFormat(int objectHandle, int controlIsn, IntPtr picture);

            [DllImport(EngineDll)]
            internal static extern long GetLocalDefValLong(int modelType, int propType);

            [DllImport(EngineDll)]
            internal static extern void ShowRecentWebGenerationLog();

            [DllImport(EngineDll)]
            internal static extern IntPtr ExpCompatible(int ObjectHandle, int isn, IntPtr mgAttrItem);

            [DllImport(EngineDll)]
            internal static extern char ExpAttr(int ObjectHandle, int expressionIndex, out IntPtr result);

            [DllImport(EngineDll)]
            internal static extern bool CheckCallProgram(int isn);

            [DllImport(EngineDll)]
            internal static extern void ChkExpRTFResult(int ObjectHandle, int expIdx, int isRTFEdit, int caseAllowed, IntPtr mgAttrItem, out IntPtr result);

            [DllImport(EngineDll)]
            internal static extern bool ExpMustExecOnClient(int ObjectHandle, int expressionIsn);

            [DllImport(EngineDll)]
            internal static extern void CheckerInitialize(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern void CheckerTerminate(int ObjectHandle);

            [DllImport(EngineDll)]
            internal static extern int GetUnusedExpressionIndices(int ObjectHandle, out IntPtr unusedExpIndicesPtr);
        }

        #endregion NativeMethods
    }
}
