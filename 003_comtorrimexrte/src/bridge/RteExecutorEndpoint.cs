// The bridge from the runtime engine to its core: the callbacks the core calls, registered by
// RteExecutor.RegisterHandlers. Each RegisterX stores the handler in X, which the core invokes.
using System;
using System.Collections.Generic;

namespace com.torrimex.rte
{
	internal static class RteExecutorEndpoint
	{
		internal delegate void FillFontsTableDelegate(string content);
		internal static FillFontsTableDelegate FillFontsTable;
		internal static void RegisterFillFontsTable(FillFontsTableDelegate handler) { FillFontsTable = handler; }

		internal delegate void FillColorsTableDelegate(string content);
		internal static FillColorsTableDelegate FillColorsTable;
		internal static void RegisterFillColorsTable(FillColorsTableDelegate handler) { FillColorsTable = handler; }

		internal delegate void ReloadMenusDelegate(double contextID, int ctlIdx, string xmlData);
		internal static ReloadMenusDelegate ReloadMenus;
		internal static void RegisterReloadMenusDelegate(ReloadMenusDelegate handler) { ReloadMenus = handler; }

		internal delegate void EnableXPThemesDelegate(bool enableXPThemes);
		internal static EnableXPThemesDelegate EnableXPThemes;
		internal static void RegisterEnableXPThemes(EnableXPThemesDelegate handler) { EnableXPThemes = handler; }

		internal delegate void SetProcessDPIAwarenessDelegate();
		internal static SetProcessDPIAwarenessDelegate SetProcessDPIAwareness;
		internal static void RegisterSetProcessDPIAwareness(SetProcessDPIAwarenessDelegate handler) { SetProcessDPIAwareness = handler; }

		internal delegate void SetLogoFileNameDelegate(string fileName);
		internal static SetLogoFileNameDelegate SetLogoFileName;
		internal static void RegisterSetLogoFileName(SetLogoFileNameDelegate handler) { SetLogoFileName = handler; }

		internal delegate void OpenTaskDelegate(double contextID, string xmlData, int parentFormTskID, int triggeringParentTaskID);
		internal static OpenTaskDelegate OpenTask;
		internal static void registerOpenTaskDelegate(OpenTaskDelegate handler) { OpenTask = handler; }

		internal delegate void OpenPartiallyLoadedTaskDelegate(double contextID, int taskID, int parentTaskID);
		internal static OpenPartiallyLoadedTaskDelegate OpenPartiallyLoadedTask;
		internal static void registerOpenPartiallyLoadedTaskDelegate(OpenPartiallyLoadedTaskDelegate handler) { OpenPartiallyLoadedTask = handler; }

		internal delegate void CloseTaskDelegate(int taskID, bool currentTaskFormIsNowOrphan, int triggeringParentTaskID, bool inSubformArea, bool restoreFocus);
		internal static CloseTaskDelegate CloseTask;
		internal static void registerCloseTaskDelegate(CloseTaskDelegate handler) { CloseTask = handler; }

		internal delegate void IsClosingDelegate(int taskID);
		internal static IsClosingDelegate IsClosing;
		internal static void registerIsClosingDelegate(IsClosingDelegate handler) { IsClosing = handler; }

		internal delegate void SetTaskModeDelegate(int taskID, char mode);
		internal static SetTaskModeDelegate SetTaskMode;
		internal static void RegisterSetTaskMode(SetTaskModeDelegate handler) { SetTaskMode = handler; }

		internal delegate void StartTimerDelegate(double contextID, int timerHdl, int milliseconds);
		internal static StartTimerDelegate StartTimer;
		internal static void RegisterStartTimer(StartTimerDelegate handler) { StartTimer = handler; }

		internal delegate void StopTimerDelegate(double contextID, int timerHdl);
		internal static StopTimerDelegate StopTimer;
		internal static void RegisterStopTimer(StopTimerDelegate handler) { StopTimer = handler; }

		internal delegate void OpenFormDelegate(int taskID, int subformParentTaskTag, int subformDitIdx);
		internal static OpenFormDelegate OpenForm;
		internal static void registerOpenFormDelegate(OpenFormDelegate handler) { OpenForm = handler; }

		internal delegate void CloseFormDelegate(int taskID);
		internal static CloseFormDelegate CloseForm;
		internal static void registerCloseFormDelegate(CloseFormDelegate handler) { CloseForm = handler; }

		internal delegate void LoadFormsUserStateDelegate();
		internal static LoadFormsUserStateDelegate LoadFormsUserState;
		internal static void registerLoadFormsUserStateDelegate(LoadFormsUserStateDelegate handler) { LoadFormsUserState = handler; }

		internal delegate void DisableFormsUserStateDelegate();
		internal static DisableFormsUserStateDelegate DisableFormsUserState;
		internal static void registerDisableFormsUserStateDelegate(DisableFormsUserStateDelegate handler) { DisableFormsUserState = handler; }

		internal delegate void SaveFormsUserStateDelegate();
		internal static SaveFormsUserStateDelegate SaveFormsUserState;
		internal static void registerSaveFormsUserStateDelegate(SaveFormsUserStateDelegate handler) { SaveFormsUserState = handler; }

		internal delegate void ToggleInsertModeDelegate();
		internal static ToggleInsertModeDelegate ToggleInsertMode;
		internal static void registerToggleInsertModeDelegate(ToggleInsertModeDelegate handler) { ToggleInsertMode = handler; }

		internal delegate void SetFocusDelegate(int taskID, int ditIdx, int line, int position, bool activateForm);
		internal static SetFocusDelegate SetFocus;
		internal static void RegisterSetFocus(SetFocusDelegate handler) { SetFocus = handler; }

		internal delegate void SetCtrlModifiableDelegate(int taskID, int ditIdx, bool readOnly);
		internal static SetCtrlModifiableDelegate SetCtrlModifiable;
		internal static void RegisterSetCtrlModifiable(SetCtrlModifiableDelegate handler) { SetCtrlModifiable = handler; }

		internal delegate int MessageBoxDelegate(int taskID, string title, string message, int style);
		internal static MessageBoxDelegate MessageBox;
		internal static void RegisterMessageBox(MessageBoxDelegate handler) { MessageBox = handler; }

		internal delegate void ClearStatusBarDelegate(int taskID, int paneIdx, bool errorOccured);
		internal static ClearStatusBarDelegate ClearStatusBar;
		internal static void RegisterClearStatusBar(ClearStatusBarDelegate handler) { ClearStatusBar = handler; }

		internal delegate void UpdateStatusBarDelegate(double contextID, int taskID, int paneIdx, string strInfo, bool soundBeep, bool errorOccured);
		internal static UpdateStatusBarDelegate UpdateStatusBar;
		internal static void RegisterUpdateStatusBar(UpdateStatusBarDelegate handler) { UpdateStatusBar = handler; }

		internal delegate void ClearTableDelegate(int taskID);
		internal static ClearTableDelegate ClearTable;
		internal static void RegisterClearTable(ClearTableDelegate handler) { ClearTable = handler; }

		internal delegate void RefreshTableDelegate(int taskID, bool refreshAllRows);
		internal static RefreshTableDelegate RefreshTable;
		internal static void RegisterRefreshTable(RefreshTableDelegate handler) { RefreshTable = handler; }

		internal delegate void SuspendPaintDelegate(int taskID, int ditIdx);
		internal static SuspendPaintDelegate SuspendPaint;
		internal static void RegisterSuspendPaint(SuspendPaintDelegate handler) { SuspendPaint = handler; }

		internal delegate void ResumePaintDelegate(int taskID, int ditIdx);
		internal static ResumePaintDelegate ResumePaint;
		internal static void RegisterResumePaint(ResumePaintDelegate handler) { ResumePaint = handler; }

		internal delegate void ScrollTableDelegate(int taskID, int rowStart, int rowsToScroll, bool scrollAlternateColor, bool manipulateEditors);
		internal static ScrollTableDelegate ScrollTable;
		internal static void RegisterScrollTable(ScrollTableDelegate handler) { ScrollTable = handler; }

		internal delegate void SetVScrollThumbPosDelegate(int taskID, int index);
		internal static SetVScrollThumbPosDelegate SetVScrollThumbPos;
		internal static void RegisterSetVScrollThumbPos(SetVScrollThumbPosDelegate handler) { SetVScrollThumbPos = handler; }

		internal delegate void SetMaxVScrollValueDelegate(int taskID, int count);
		internal static SetMaxVScrollValueDelegate SetMaxVScrollValue;
		internal static void RegisterSetMaxVScrollValue(SetMaxVScrollValueDelegate handler) { SetMaxVScrollValue = handler; }

		internal delegate void SetTableVScrollByRowNumDelegate(int taskID);
		internal static SetTableVScrollByRowNumDelegate SetTableVScrollByRowNum;
		internal static void RegisterSetTableVScrollByRowNum(SetTableVScrollByRowNumDelegate handler) { SetTableVScrollByRowNum = handler; }

		internal delegate void SetColumnSortMarkDelegate(int taskID, int ditIdx, int direction);
		internal static SetColumnSortMarkDelegate SetColumnSortMark;
		internal static void RegisterSetColumnSortMark(SetColumnSortMarkDelegate handler) { SetColumnSortMark = handler; }

		internal delegate void ActivateOrphanFormDelegate(int newTaskID, int oldTaskID);
		internal static ActivateOrphanFormDelegate ActivateOrphanForm;
		internal static void RegisterActivateOrphanFormDelegate(ActivateOrphanFormDelegate handler) { ActivateOrphanForm = handler; }

		internal delegate void StoreLastOrphanFormInFrameDelegate(int taskID, bool store);
		internal static StoreLastOrphanFormInFrameDelegate StoreLastOrphanFormInFrame;
		internal static void RegisterStoreLastOrphanFormInFrameDelegate(StoreLastOrphanFormInFrameDelegate handler) { StoreLastOrphanFormInFrame = handler; }

		internal delegate void SaveLastClickedCtrlNameDelegate(int taskID, int ditIdx);
		internal static SaveLastClickedCtrlNameDelegate SaveLastClickedCtrlName;
		internal static void RegisterSaveLastClickedCtrlNameDelegate(SaveLastClickedCtrlNameDelegate handler) { SaveLastClickedCtrlName = handler; }

		internal delegate void ProcessComboDroppingDownDelegate(int taskID, int ditIdx, int line);
		internal static ProcessComboDroppingDownDelegate ProcessComboDroppingDown;
		internal static void RegisterProcessComboDroppingDownDelegate(ProcessComboDroppingDownDelegate handler) { ProcessComboDroppingDown = handler; }

		internal delegate void LockTreeUpdateDelegate(int taskID, bool lockTree);
		internal static LockTreeUpdateDelegate LockTreeUpdate;
		internal static void RegisterLockTreeUpdate(LockTreeUpdateDelegate handler) { LockTreeUpdate = handler; }

		internal delegate void SuspendLayoutDelegate(int taskID);
		internal static SuspendLayoutDelegate SuspendLayout;
		internal static void RegisterSuspendLayout(SuspendLayoutDelegate handler) { SuspendLayout = handler; }

		internal delegate void ResumeLayoutDelegate(int taskID);
		internal static ResumeLayoutDelegate ResumeLayout;
		internal static void RegisterResumeLayout(ResumeLayoutDelegate handler) { ResumeLayout = handler; }

		internal delegate bool ContextSetFocusDelegate(double contextID);
		internal static ContextSetFocusDelegate ContextSetFocus;
		internal static void RegisterContextSetFocus(ContextSetFocusDelegate handler) { ContextSetFocus = handler; }

		internal delegate void InvokeGuiCommangsDelegate();
		internal static InvokeGuiCommangsDelegate InvokeGuiCommangs;
		internal static void RegisterInvokeGuiCommangs(InvokeGuiCommangsDelegate handler) { InvokeGuiCommangs = handler; }

		internal delegate int GetOpenFormsCountDelegate();
		internal static GetOpenFormsCountDelegate GetOpenFormsCount;
		internal static void RegisterGetOpenFormsCount(GetOpenFormsCountDelegate handler) { GetOpenFormsCount = handler; }

		internal delegate string GetFileOpenDialogDelegate(string caption, string initialDir, string fileName, string filterString, bool checkExist, bool multiSelect);
		internal static GetFileOpenDialogDelegate GetFileOpenDialog;
		internal static void RegisterGetFileOpenDialog(GetFileOpenDialogDelegate handler) { GetFileOpenDialog = handler; }

		internal delegate string GetChoiceControlItemsListDelegate(int taskID, int ditIdx);
		internal static GetChoiceControlItemsListDelegate GetChoiceControlItemsList;
		internal static void RegisterGetChoiceControlItemsList(GetChoiceControlItemsListDelegate handler) { GetChoiceControlItemsList = handler; }

		internal delegate string GetChoiceControlDisplayListDelegate(int taskID, int ditIdx);
		internal static GetChoiceControlDisplayListDelegate GetChoiceControlDisplayList;
		internal static void RegisterGetChoiceControlDisplayList(GetChoiceControlDisplayListDelegate handler) { GetChoiceControlDisplayList = handler; }

		internal delegate void SetCaretDelegate(int taskID, bool showCaret);
		internal static SetCaretDelegate SetCaret;
		internal static void RegisterSetCaret(SetCaretDelegate handler) { SetCaret = handler; }

		internal delegate void CloseSplashWindowDelegate();
		internal static CloseSplashWindowDelegate CloseSplashWindow;
		internal static void RegisterCloseSplashWindow(CloseSplashWindowDelegate handler) { CloseSplashWindow = handler; }

		internal delegate int ProcessMaskEditorActionDelegate(int taskID, int ditIdx, int internalEventCode, char chr, char raisedBy, int im0, int im1, int im2, int im3, int im4, int im5, int im6, int im7);
		internal static ProcessMaskEditorActionDelegate ProcessMaskEditorAction;
		internal static void RegisterProcessMaskEditorAction(ProcessMaskEditorActionDelegate handler) { ProcessMaskEditorAction = handler; }

		internal delegate void ProcessRichTextActionDelegate(int taskID, int ditIdx, int internalEventCode);
		internal static ProcessRichTextActionDelegate ProcessRichTextAction;
		internal static void RegisterProcessRichTextAction(ProcessRichTextActionDelegate handler) { ProcessRichTextAction = handler; }

		internal delegate bool IsWideAllowedDelegate(int taskID, int ditIdx);
		internal static IsWideAllowedDelegate IsWideAllowed;
		internal static void RegisterIsWideAllowed(IsWideAllowedDelegate handler) { IsWideAllowed = handler; }

		internal delegate bool OnWideDelegate(int taskID, bool forceClose);
		internal static OnWideDelegate OnWide;
		internal static void RegisterOnWide(OnWideDelegate handler) { OnWide = handler; }

		internal delegate void AutoWideModeCheckDelegate(int taskID, int ditIdx, int actionCode);
		internal static AutoWideModeCheckDelegate AutoWideModeCheck;
		internal static void RegisterAutoWideModeCheck(AutoWideModeCheckDelegate handler) { AutoWideModeCheck = handler; }

		internal delegate bool WasControlModifiedByUserDelegate(int taskID, int ditIdx);
		internal static WasControlModifiedByUserDelegate WasControlModifiedByUser;
		internal static void RegisterWasControlModifiedByUser(WasControlModifiedByUserDelegate handler) { WasControlModifiedByUser = handler; }

		internal delegate bool OpenFormDesignerDelegate(int taskID, bool adminMode);
		internal static OpenFormDesignerDelegate OpenFormDesigner;
		internal static void RegisterOpenFormDesigner(OpenFormDesignerDelegate handler) { OpenFormDesigner = handler; }

		internal delegate int GetChoiceCountDelegate(int taskID, int ditIdx);
		internal static GetChoiceCountDelegate GetChoiceCount;
		internal static void RegisterGetChoiceCount(GetChoiceCountDelegate handler) { GetChoiceCount = handler; }

		internal delegate string GetCurrentChoiceIndexDelegate(int taskID, int ditIdx);
		internal static GetCurrentChoiceIndexDelegate GetCurrentChoiceIndex;
		internal static void RegisterGetCurrentChoiceIndex(GetCurrentChoiceIndexDelegate handler) { GetCurrentChoiceIndex = handler; }

		internal delegate char ValidateCharacterDelegate(int taskID, char chr, int position);
		internal static ValidateCharacterDelegate ValidateCharacter;
		internal static void RegisterValidateCharacter(ValidateCharacterDelegate handler) { ValidateCharacter = handler; }

		internal delegate void SetKeyboardLanguageDelegate(int taskID, int ditIdx, bool restoreLanguage);
		internal static SetKeyboardLanguageDelegate SetKeyboardLanguage;
		internal static void RegisterSetKeyboardLanguage(SetKeyboardLanguageDelegate handler) { SetKeyboardLanguage = handler; }

		internal delegate void SetSuggestedValueOfChoiceCtrlDelegate(int taskID, int ditIdx, string suggestedValue);
		internal static SetSuggestedValueOfChoiceCtrlDelegate SetSuggestedValueOfChoiceCtrl;
		internal static void RegisterSetSuggestedValueOfChoiceCtrl(SetSuggestedValueOfChoiceCtrlDelegate handler) { SetSuggestedValueOfChoiceCtrl = handler; }

		internal delegate bool IsCaretAtTopOfTexBoxDelegate(int taskID, int ditIdx);
		internal static IsCaretAtTopOfTexBoxDelegate IsCaretAtTopOfTexBox;
		internal static void RegisterIsCaretAtTopOfTexBox(IsCaretAtTopOfTexBoxDelegate handler) { IsCaretAtTopOfTexBox = handler; }

		internal delegate bool IsCaretAtEndOfTexBoxDelegate(int taskID, int ditIdx);
		internal static IsCaretAtEndOfTexBoxDelegate IsCaretAtEndOfTexBox;
		internal static void RegisterIsCaretAtEndOfTexBox(IsCaretAtEndOfTexBoxDelegate handler) { IsCaretAtEndOfTexBox = handler; }

		internal delegate void SetCurrentEditingControlDelegate(int taskID, int ditIdx);
		internal static SetCurrentEditingControlDelegate SetCurrentEditingControl;
		internal static void RegisterSetCurrentEditingControl(SetCurrentEditingControlDelegate handler) { SetCurrentEditingControl = handler; }

		internal delegate void ComputeAndRefreshControlValueDelegate(int taskID, int ditIdx);
		internal static ComputeAndRefreshControlValueDelegate ComputeAndRefreshControlValue;
		internal static void RegisterComputeAndRefreshControlValue(ComputeAndRefreshControlValueDelegate handler) { ComputeAndRefreshControlValue = handler; }

		internal delegate void EnterControlDelegate(int taskID, int ditIdx);
		internal static EnterControlDelegate EnterControl;
		internal static void RegisterEnterControl(EnterControlDelegate handler) { EnterControl = handler; }

		internal delegate void LeaveControlDelegate(int taskID, int ditIdx);
		internal static LeaveControlDelegate LeaveControl;
		internal static void RegisterLeaveControl(LeaveControlDelegate handler) { LeaveControl = handler; }

		internal delegate void DragSetDataDelegate(int taskID, int ditIdx, int lineNo);
		internal static DragSetDataDelegate DragSetData;
		internal static void RegisterDragSetData(DragSetDataDelegate handler) { DragSetData = handler; }

		internal delegate void BeginDragDelegate(int taskID, int ditIdx, int lineNo);
		internal static BeginDragDelegate BeginDrag;
		internal static void RegisterBeginDrag(BeginDragDelegate handler) { BeginDrag = handler; }

		internal delegate void HandleDropDelegate(int taskID, int ditIdx);
		internal static HandleDropDelegate HandleDrop;
		internal static void RegisterHandleDrop(HandleDropDelegate handler) { HandleDrop = handler; }

		internal delegate int EvaluateOpcodeDelegate(int taskID, int opCode, IntPtr expVals, int size, ref IntPtr resVal);
		internal static EvaluateOpcodeDelegate EvaluateOpcode;
		internal static void RegisterEvaluateOpcode(EvaluateOpcodeDelegate handler) { EvaluateOpcode = handler; }

		internal delegate bool EvalClipWriteDelegate(int taskID, String clipdata);
		internal static EvalClipWriteDelegate EvalClipWrite;
		internal static void RegisterEvalClipWrite(EvalClipWriteDelegate handler) { EvalClipWrite = handler; }

		internal delegate String EvalClipReadDelegate();
		internal static EvalClipReadDelegate EvalClipRead;
		internal static void RegisterEvalClipRead(EvalClipReadDelegate handler) { EvalClipRead = handler; }

		internal delegate void DisplayRowDelegate(int taskID, int rowIdx, bool repeatableOnly, string dataCtrlPairs);
		internal static DisplayRowDelegate DisplayRow;
		internal static void RegisterDisplayRow(DisplayRowDelegate handler) { DisplayRow = handler; }

		internal delegate void SetRowToDefaultValuesDelegate(int taskID, int rowIdx);
		internal static SetRowToDefaultValuesDelegate SetRowToDefaultValues;
		internal static void RegisterSetRowToDefaultValues(SetRowToDefaultValuesDelegate handler) { SetRowToDefaultValues = handler; }

		internal delegate void SetTableRowVisibilityDelegate(int taskID, int rowIdx, bool show);
		internal static SetTableRowVisibilityDelegate SetTableRowVisibility;
		internal static void RegisterSetTableRowVisibility(SetTableRowVisibilityDelegate handler) { SetTableRowVisibility = handler; }

		internal delegate void SetControlPrevValueDelegate(int taskID, int ditIdx, int line);
		internal static SetControlPrevValueDelegate SetControlPrevValue;
		internal static void RegisterSetControlPrevValue(SetControlPrevValueDelegate handler) { SetControlPrevValue = handler; }

		internal delegate void PushDcValuesDelegate(int taskID, int dcValId, char attr, int isVector, string displayData, string linkedData, string linkedFldNulls);
		internal static PushDcValuesDelegate PushDcValues;
		internal static void RegisterPushDcValues(PushDcValuesDelegate handler) { PushDcValues = handler; }

		internal delegate void RefreshFormPropsWithExpressionsDelegate(int taskID);
		internal static RefreshFormPropsWithExpressionsDelegate RefreshFormPropsWithExpressions;
		internal static void RegisterRefreshFormPropsWithExpressions(RefreshFormPropsWithExpressionsDelegate handler) { RefreshFormPropsWithExpressions = handler; }

		internal delegate void RefreshControlPropsWithExpressionsDelegate(int taskID, int ditIdx);
		internal static RefreshControlPropsWithExpressionsDelegate RefreshControlPropsWithExpressions;
		internal static void RegisterRefreshControlPropsWithExpressions(RefreshControlPropsWithExpressionsDelegate handler) { RefreshControlPropsWithExpressions = handler; }

		internal delegate void ExecuteMnemonicDelegate(int taskID, int keyCode);
		internal static ExecuteMnemonicDelegate ExecuteMnemonic;
		internal static void RegisterExecuteMnemonic(ExecuteMnemonicDelegate handler) { ExecuteMnemonic = handler; }

		internal delegate void SetDCValIdOnControlDelegate(int taskID, int ditIdx, int dcValId, bool refreshControl);
		internal static SetDCValIdOnControlDelegate SetDCValIdOnControl;
		internal static void RegisterSetDCValIdOnControl(SetDCValIdOnControlDelegate handler) { SetDCValIdOnControl = handler; }

		internal delegate int GetNumberOfRowsInTableDelegate(int taskID);
		internal static GetNumberOfRowsInTableDelegate GetNumberOfRowsInTable;
		internal static void RegisterGetNumberOfRowsInTable(GetNumberOfRowsInTableDelegate handler) { GetNumberOfRowsInTable = handler; }

		internal delegate void SetNumberOfRowsInTableDelegate(int taskID, int count);
		internal static SetNumberOfRowsInTableDelegate SetNumberOfRowsInTable;
		internal static void RegisterSetNumberOfRowsInTable(SetNumberOfRowsInTableDelegate handler) { SetNumberOfRowsInTable = handler; }

		internal delegate int GetHiddenRowsCountInTableDelegate(int taskID);
		internal static GetHiddenRowsCountInTableDelegate GetHiddenRowsCountInTable;
		internal static void RegisterGetHiddenRowsCountInTable(GetHiddenRowsCountInTableDelegate handler) { GetHiddenRowsCountInTable = handler; }

		internal delegate void SelectRowDelegate(int taskID, int rowIdx);
		internal static SelectRowDelegate SelectRow;
		internal static void RegisterSelectRow(SelectRowDelegate handler) { SelectRow = handler; }

		internal delegate void SetMultiMarkStateDelegate(int taskID, int rowIdx, bool isMarked);
		internal static SetMultiMarkStateDelegate SetMultiMarkState;
		internal static void RegisterSetMultiMarkState(SetMultiMarkStateDelegate handler) { SetMultiMarkState = handler; }

		internal delegate void SetActiveRowStateDelegate(int taskID, bool value);
		internal static SetActiveRowStateDelegate SetActiveRowState;
		internal static void RegisterSetActiveRowState(SetActiveRowStateDelegate handler) { SetActiveRowState = handler; }

		internal delegate void SetEmptyDataviewDelegate(int taskID, bool value);
		internal static SetEmptyDataviewDelegate SetEmptyDataview;
		internal static void RegisterSetEmptyDataview(SetEmptyDataviewDelegate handler) { SetEmptyDataview = handler; }

		internal delegate void DataViewWasRetrievedDelegate(int taskID);
		internal static DataViewWasRetrievedDelegate DataViewWasRetrieved;
		internal static void RegisterDataViewWasRetrieved(DataViewWasRetrievedDelegate handler) { DataViewWasRetrieved = handler; }

		internal delegate void TaskPrefixWasExecutedDelegate(int taskID);
		internal static TaskPrefixWasExecutedDelegate TaskPrefixWasExecuted;
		internal static void RegisterTaskPrefixWasExecuted(TaskPrefixWasExecutedDelegate handler) { TaskPrefixWasExecuted = handler; }

		internal delegate int ValidateAndGetControlValueDelegate(int taskID, int ditIdx, ref string hexVal, ref bool isNull);
		internal static ValidateAndGetControlValueDelegate ValidateAndGetControlValue;
		internal static void RegisterValidateAndGetControlValue(ValidateAndGetControlValueDelegate handler) { ValidateAndGetControlValue = handler; }

		internal delegate string GetLinkValueFromLayerDelegate(int taskID, int ditIdx, string layer);
		internal static GetLinkValueFromLayerDelegate GetLinkValueFromLayer;
		internal static void RegisterGetLinkValueFromLayer(GetLinkValueFromLayerDelegate handler) { GetLinkValueFromLayer = handler; }

		internal delegate bool IsVisibleDelegate(int taskID, int ditIdx);
		internal static IsVisibleDelegate IsVisible;
		internal static void RegisterIsVisible(IsVisibleDelegate handler) { IsVisible = handler; }

		internal delegate bool IsParkableDelegate(int taskID, int ditIdx);
		internal static IsParkableDelegate IsParkable;
		internal static void RegisterIsParkable(IsParkableDelegate handler) { IsParkable = handler; }

		internal delegate bool IsColumnSortableDelegate(int taskID, int ditIdx, bool isOrphan);
		internal static IsColumnSortableDelegate IsColumnSortable;
		internal static void RegisterIsColumnSortable(IsColumnSortableDelegate handler) { IsColumnSortable = handler; }

		internal delegate bool IsRefreshWhenHiddenDelegate(int taskID, int ditIdx);
		internal static IsRefreshWhenHiddenDelegate IsRefreshWhenHidden;
		internal static void RegisterIsRefreshWhenHidden(IsRefreshWhenHiddenDelegate handler) { IsRefreshWhenHidden = handler; }

		internal delegate bool IsPasteAllowedDelegate(int taskID, int ditIdx);
		internal static IsPasteAllowedDelegate IsPasteAllowed;
		internal static void RegisterIsPasteAllowed(IsPasteAllowedDelegate handler) { IsPasteAllowed = handler; }

		internal delegate bool HasIndentDelegate(int taskID, int ditIdx);
		internal static HasIndentDelegate HasIndent;
		internal static void RegisterHasIndent(HasIndentDelegate handler) { HasIndent = handler; }

		internal delegate bool IsEnabledDelegate(int taskID, int ditIdx);
		internal static IsEnabledDelegate IsEnabled;
		internal static void RegisterIsEnabled(IsEnabledDelegate handler) { IsEnabled = handler; }

		internal delegate int CreateDNMemberInfoDelegate(int objectHandle);
		internal static CreateDNMemberInfoDelegate CreateDNMemberInfo;
		internal static void RegisterCreateDNMemberInfo(CreateDNMemberInfoDelegate handler) { CreateDNMemberInfo = handler; }

		internal delegate void RemoveDNMemberInfoDelegate(int dnMemberInfoCollectionkey);
		internal static RemoveDNMemberInfoDelegate RemoveDNMemberInfo;
		internal static void RegisterRemoveDNMemberInfo(RemoveDNMemberInfoDelegate handler) { RemoveDNMemberInfo = handler; }

		internal delegate int CreateDNObjectsCollectionEntryDelegate(int assemblyHashcode, string typeName, string currentTaskDNEventsNames);
		internal static CreateDNObjectsCollectionEntryDelegate CreateDNObjectsCollectionEntry;
		internal static void RegisterCreateDNObjectsCollectionEntry(CreateDNObjectsCollectionEntryDelegate handler) { CreateDNObjectsCollectionEntry = handler; }

		internal delegate void UpdateDNObjectDelegate(int destDNObjectsCollectionKey, int srcKey, bool srcIsExp);
		internal static UpdateDNObjectDelegate UpdateDNObject;
		internal static void RegisterUpdateDNObject(UpdateDNObjectDelegate handler) { UpdateDNObject = handler; }

		internal delegate string GetExceptionMessageDelegate();
		internal static GetExceptionMessageDelegate GetExceptionMessage;
		internal static void RegisterGetExceptionMessage(GetExceptionMessageDelegate handler) { GetExceptionMessage = handler; }

		internal delegate void SetDNObjectNullDelegate(int dnObjectsCollectionKey);
		internal static SetDNObjectNullDelegate SetDNObjectNull;
		internal static void RegisterSetDNObjectNull(SetDNObjectNullDelegate handler) { SetDNObjectNull = handler; }

		internal delegate void ClearDNObjectsCollectionEntriesDelegate(IntPtr dnObjectsCollectionKeyList, int size);
		internal static ClearDNObjectsCollectionEntriesDelegate ClearDNObjectsCollectionEntries;
		internal static void RegisterClearDNObjectsCollectionEntries(ClearDNObjectsCollectionEntriesDelegate handler) { ClearDNObjectsCollectionEntries = handler; }

		internal delegate void RemoveDNObjectsCollectionEntriesDelegate(IntPtr dnObjectsCollectionKeyList, int size, IntPtr removeEvents);
		internal static RemoveDNObjectsCollectionEntriesDelegate RemoveDNObjectsCollectionEntries;
		internal static void RegisterRemoveDNObjectsCollectionEntries(RemoveDNObjectsCollectionEntriesDelegate handler) { RemoveDNObjectsCollectionEntries = handler; }

		internal delegate void CopyDNMemberInfoCollectionEntryDelegate(int srcDNMemberInfoCollectionKey, ref int destDNMemberInfoCollectionKey);
		internal static CopyDNMemberInfoCollectionEntryDelegate CopyDNMemberInfoCollectionEntry;
		internal static void RegisterCopyDNMemberInfoCollectionEntry(CopyDNMemberInfoCollectionEntryDelegate handler) { CopyDNMemberInfoCollectionEntry = handler; }

		internal delegate int ConvertDNTypeToNonDNTypeDelegate(int taskID, IntPtr srcExpVal, IntPtr destExpVal);
		internal static ConvertDNTypeToNonDNTypeDelegate ConvertDNTypeToNonDNType;
		internal static void RegisterConvertDNTypeToNonDNType(ConvertDNTypeToNonDNTypeDelegate handler) { ConvertDNTypeToNonDNType = handler; }

		internal delegate int ConvertNonDNTypeToDefaultDNTypeDelegate(int taskID, IntPtr srcExpVal, IntPtr destExpVal);
		internal static ConvertNonDNTypeToDefaultDNTypeDelegate ConvertNonDNTypeToDefaultDNType;
		internal static void RegisterConvertNonDNTypeToDefaultDNType(ConvertNonDNTypeToDefaultDNTypeDelegate handler) { ConvertNonDNTypeToDefaultDNType = handler; }

		internal delegate bool AreObjectsEqualDelegate(IntPtr ptrDNKey1, IntPtr ptrDNKey2);
		internal static AreObjectsEqualDelegate AreObjectsEqual;
		internal static void RegisterAreObjectsEqual(AreObjectsEqualDelegate handler) { AreObjectsEqual = handler; }

		internal delegate bool IsDNObjectKeyValidDelegate(int key);
		internal static IsDNObjectKeyValidDelegate IsDNObjectKeyValid;
		internal static void RegisterIsDNObjectKeyValid(IsDNObjectKeyValidDelegate handler) { IsDNObjectKeyValid = handler; }

		internal delegate bool KeyIsAssignableFromDelegate(int dnObjectsCollectionKey, int assemblyHashCode, string typeName);
		internal static KeyIsAssignableFromDelegate KeyIsAssignableFrom;
		internal static void RegisterKeyIsAssignableFrom(KeyIsAssignableFromDelegate handler) { KeyIsAssignableFrom = handler; }

		internal delegate bool TypesAreAssignableDelegate(int assemblyHashCode1, string type1, int assemblyHashCode2, string type2);
		internal static TypesAreAssignableDelegate TypesAreAssignable;
		internal static void RegisterTypesAreAssignable(TypesAreAssignableDelegate handler) { TypesAreAssignable = handler; }

		internal delegate bool IsControlFocusableDelegate(int taskID, int ditIdx);
		internal static IsControlFocusableDelegate IsControlFocusable;
		internal static void RegisterIsControlFocusable(IsControlFocusableDelegate handler) { IsControlFocusable = handler; }

		internal delegate void AddAssemblyDelegate(string content);
		internal static AddAssemblyDelegate AddAssembly;
		internal static void RegisterAddAssembly(AddAssemblyDelegate handler) { AddAssembly = handler; }

		internal delegate void RemoveAssemblyDelegate(int hashcode);
		internal static RemoveAssemblyDelegate RemoveAssembly;
		internal static void RegisterRemoveAssembly(RemoveAssemblyDelegate handler) { RemoveAssembly = handler; }

		internal delegate void EnterControlModifyHandlerDelegate(int taskID, int ditIdx);
		internal static EnterControlModifyHandlerDelegate EnterControlModifyHandler;
		internal static void RegisterEnterControlModifyHandler(EnterControlModifyHandlerDelegate handler) { EnterControlModifyHandler = handler; }

		internal delegate void LeaveControlModifyHandlerDelegate(int taskID, int ditIdx);
		internal static LeaveControlModifyHandlerDelegate LeaveControlModifyHandler;
		internal static void RegisterLeaveControlModifyHandler(LeaveControlModifyHandlerDelegate handler) { LeaveControlModifyHandler = handler; }

		internal delegate int GetDNFieldPreviousValueKeyDelegate();
		internal static GetDNFieldPreviousValueKeyDelegate GetDNFieldPreviousValueKey;
		internal static void RegisterGetDNFieldPreviousValueKey(GetDNFieldPreviousValueKeyDelegate handler) { GetDNFieldPreviousValueKey = handler; }

		internal delegate void ConvertDNTypeToDefaultMagicTypeDelegate(ref IntPtr expVal);
		internal static ConvertDNTypeToDefaultMagicTypeDelegate ConvertDNTypeToDefaultMagicType;
		internal static void RegisterConvertDNTypeToDefaultMagicType(ConvertDNTypeToDefaultMagicTypeDelegate handler) { ConvertDNTypeToDefaultMagicType = handler; }

		internal delegate void LoadAssemblyDelegate(string assemblyName, IntPtr ptrAssemblyContents, int contentLength, bool isGuiThreadExecution);
		internal static LoadAssemblyDelegate LoadAssembly;
		internal static void RegisterLoadAssembly(LoadAssemblyDelegate handler) { LoadAssembly = handler; }

		internal delegate bool IsAssemblyLoadedDelegate(string assemblyName);
		internal static IsAssemblyLoadedDelegate IsAssemblyLoaded;
		internal static void RegisterIsAssemblyLoaded(IsAssemblyLoadedDelegate handler) { IsAssemblyLoaded = handler; }

		internal delegate IntPtr ExecuteDotNetSnippetDelegate(string assemblyName, string methodName, ref IntPtr expValsPtr, int expValsCount);
		internal static ExecuteDotNetSnippetDelegate ExecuteDotNetSnippet;
		internal static void RegisterExecuteDotNetSnippet(ExecuteDotNetSnippetDelegate handler) { ExecuteDotNetSnippet = handler; }

		internal delegate void FreeMemoryDelegate(IntPtr ptr);
		internal static FreeMemoryDelegate FreeMemory;
		internal static void RegisterFreeMemory(FreeMemoryDelegate handler) { FreeMemory = handler; }

		internal delegate string EvalGetMenuPathDelegate(double contextID, int ctlIdx, int taskID);
		internal static EvalGetMenuPathDelegate EvalGetMenuPath;
		internal static void RegisterEvalGetMenuPath(EvalGetMenuPathDelegate handler) { EvalGetMenuPath = handler; }

		internal delegate bool EvalMenuCheckByNameDelegate(int taskID, String entryName, bool check);
		internal static EvalMenuCheckByNameDelegate EvalMenuCheckByName;
		internal static void RegisterEvalMenuCheckByName(EvalMenuCheckByNameDelegate handler) { EvalMenuCheckByName = handler; }

		internal delegate bool EvalMenuShowByNameDelegate(int taskID, String entryName, bool show);
		internal static EvalMenuShowByNameDelegate EvalMenuShowByName;
		internal static void RegisterEvalMenuShowByName(EvalMenuShowByNameDelegate handler) { EvalMenuShowByName = handler; }

		internal delegate bool EvalMenuEnableByNameDelegate(int taskID, String entryName, bool enable);
		internal static EvalMenuEnableByNameDelegate EvalMenuEnableByName;
		internal static void RegisterEvalMenuEnableByName(EvalMenuEnableByNameDelegate handler) { EvalMenuEnableByName = handler; }

		internal delegate int EvalGetMenuIdxDelegate(double contextID, int ctlIdx, String entryName, bool isPublic);
		internal static EvalGetMenuIdxDelegate EvalGetMenuIdx;
		internal static void RegisterEvalGetMenuIdx(EvalGetMenuIdxDelegate handler) { EvalGetMenuIdx = handler; }

		internal delegate bool EvalMenuAddDelegate(double contextID, int ctlIdx, int taskID, int menuIndex, String menuPath);
		internal static EvalMenuAddDelegate EvalMenuAdd;
		internal static void RegisterEvalMenuAdd(EvalMenuAddDelegate handler) { EvalMenuAdd = handler; }

		internal delegate bool EvalMenuRemoveDelegate(double contextID, int ctlIdx, int taskID, int menuIndex, String menuPath);
		internal static EvalMenuRemoveDelegate EvalMenuRemove;
		internal static void RegisterEvalMenuRemove(EvalMenuRemoveDelegate handler) { EvalMenuRemove = handler; }

		internal delegate bool EvalMenuResetDelegate(double contextID, int ctlIdx, int taskID);
		internal static EvalMenuResetDelegate EvalMenuReset;
		internal static void RegisterEvalMenuReset(EvalMenuResetDelegate handler) { EvalMenuReset = handler; }

		internal delegate bool EvalMenuSetNameDelegate(int taskID, String entryName, String entryText);
		internal static EvalMenuSetNameDelegate EvalMenuSetName;
		internal static void RegisterEvalMenuSetName(EvalMenuSetNameDelegate handler) { EvalMenuSetName = handler; }

		internal delegate bool ExecuteMenuForKeyboardDelegate(int taskID, int keyCode, int modifierCode);
		internal static ExecuteMenuForKeyboardDelegate ExecuteMenuForKeyboard;
		internal static void RegisterExecuteMenuForKeyboard(ExecuteMenuForKeyboardDelegate handler) { ExecuteMenuForKeyboard = handler; }

		internal delegate void RefreshPulldownMenuActionsDelegate(int taskID);
		internal static RefreshPulldownMenuActionsDelegate RefreshPulldownMenuActions;
		internal static void RegisterRefreshPulldownMenuActions(RefreshPulldownMenuActionsDelegate handler) { RefreshPulldownMenuActions = handler; }

		internal delegate void ShowContextMenuDelegate(int taskID, int ditIdx, int left, int top, int line);
		internal static ShowContextMenuDelegate ShowContextMenu;
		internal static void RegisterShowContextMenu(ShowContextMenuDelegate handler) { ShowContextMenu = handler; }

		internal delegate void RefreshFormUIDelegate(int taskID, int zoomPercent);
		internal static RefreshFormUIDelegate RefreshFormUI;
		internal static void RegisterRefreshFormUI(RefreshFormUIDelegate handler) { RefreshFormUI = handler; }

		internal delegate void RefreshMenusTextDelegate(double contextID);
		internal static RefreshMenusTextDelegate RefreshMenusText;
		internal static void RegisterRefreshMenusText(RefreshMenusTextDelegate handler) { RefreshMenusText = handler; }

		internal delegate void ActivateWindowFromWindowListDelegate(bool nextWindow, int keyBoardMappingKey);
		internal static ActivateWindowFromWindowListDelegate ActivateWindowFromWindowList;
		internal static void RegisterActivateWindowFromWindowList(ActivateWindowFromWindowListDelegate handler) { ActivateWindowFromWindowList = handler; }

		internal delegate int GetWindowListCountDelegate();
		internal static GetWindowListCountDelegate GetWindowListCount;
		internal static void RegisterGetWindowListCount(GetWindowListCountDelegate handler) { GetWindowListCount = handler; }

		internal delegate void CloseAllWindowDelegate();
		internal static CloseAllWindowDelegate CloseAllWindow;
		internal static void RegisterCloseAllWindow(CloseAllWindowDelegate handler) { CloseAllWindow = handler; }

		internal delegate void OnRuntimeResetDelegate();
		internal static OnRuntimeResetDelegate OnRuntimeReset;
		internal static void RegisterOnRuntimeReset(OnRuntimeResetDelegate handler) { OnRuntimeReset = handler; }

		internal delegate void OnContextCreationDelegate(double contextID, bool isClientContext);
		internal static OnContextCreationDelegate OnContextCreation;
		internal static void RegisterOnContextCreation(OnContextCreationDelegate handler) { OnContextCreation = handler; }

		internal delegate void OnContextTerminationDelegate(double contextID, bool isClientContext);
		internal static OnContextTerminationDelegate OnContextTermination;
		internal static void RegisterOnContextTermination(OnContextTerminationDelegate handler) { OnContextTermination = handler; }

		internal delegate void SetCurrentContextIDDelegate(double contextID);
		internal static SetCurrentContextIDDelegate SetCurrentContextID;
		internal static void RegisterSetCurrentContextID(SetCurrentContextIDDelegate handler) { SetCurrentContextID = handler; }

		internal delegate bool IsGuiThreadDelegate();
		internal static IsGuiThreadDelegate IsGuiThread;
		internal static void RegisterIsGuiThread(IsGuiThreadDelegate handler) { IsGuiThread = handler; }

		internal delegate void MarkWorkThreadDelegate();
		internal static MarkWorkThreadDelegate MarkWorkThread;
		internal static void RegisterMarkWorkThread(MarkWorkThreadDelegate handler) { MarkWorkThread = handler; }

		internal delegate void InitMainProgramFormForParallelContextDelegate(int taskID);
		internal static InitMainProgramFormForParallelContextDelegate InitMainProgramFormForParallelContext;
		internal static void RegisterInitMainProgramFormForParallelContext(InitMainProgramFormForParallelContextDelegate handler) { InitMainProgramFormForParallelContext = handler; }

		internal delegate void CloseMainProgramFormForParallelContextDelegate(int taskID, ref bool isLastMDICtx);
		internal static CloseMainProgramFormForParallelContextDelegate CloseMainProgramFormForParallelContext;
		internal static void RegisterCloseMainProgramFormForParallelContext(CloseMainProgramFormForParallelContextDelegate handler) { CloseMainProgramFormForParallelContext = handler; }

		internal delegate void OnContextKillDelegate(double contextID, bool isClientContext);
		internal static OnContextKillDelegate OnContextKill;
		internal static void RegisterOnContextKill(OnContextKillDelegate handler) { OnContextKill = handler; }

		internal delegate void ShowHelpDelegate(string filePath, int helpCmd, string helpKey);
		internal static ShowHelpDelegate ShowHelp;
		internal static void RegisterShowHelp(ShowHelpDelegate handler) { ShowHelp = handler; }

		internal delegate void CloseHelpDelegate(int taskID);
		internal static CloseHelpDelegate CloseHelp;
		internal static void RegisterCloseHelp(CloseHelpDelegate handler) { CloseHelp = handler; }

		internal delegate void ShowHelpForMenuDelegate(int helpIndex);
		internal static ShowHelpForMenuDelegate ShowHelpForMenu;
		internal static void RegisterShowHelpForMenu(ShowHelpForMenuDelegate handler) { ShowHelpForMenu = handler; }

		internal delegate bool ShowAuthenticationDialogDelegate(string userName, string password, string applicationName);
		internal static ShowAuthenticationDialogDelegate ShowAuthenticationDialog;
		internal static void RegisterShowAuthenticationDialog(ShowAuthenticationDialogDelegate handler) { ShowAuthenticationDialog = handler; }

		internal delegate int AddTreeNodeDelegate(int taskID, int parentNodeId, int afterNodeId, bool addedByUser);
		internal static AddTreeNodeDelegate AddTreeNode;
		internal static void RegisterAddTreeNode(AddTreeNodeDelegate handler) { AddTreeNode = handler; }

		internal delegate int GetTreeNodeFirstChildDelegate(int taskID, int parentNodeId);
		internal static GetTreeNodeFirstChildDelegate GetTreeNodeFirstChild;
		internal static void RegisterGetTreeNodeFirstChild(GetTreeNodeFirstChildDelegate handler) { GetTreeNodeFirstChild = handler; }

		internal delegate int GetTreeNodeNextSiblingDelegate(int taskID, int nodeId);
		internal static GetTreeNodeNextSiblingDelegate GetTreeNodeNextSibling;
		internal static void RegisterGetTreeNodeNextSibling(GetTreeNodeNextSiblingDelegate handler) { GetTreeNodeNextSibling = handler; }

		internal delegate void SetExpandTreeNodeDelegate(int taskID, int nodeId, bool val);
		internal static SetExpandTreeNodeDelegate SetExpandTreeNode;
		internal static void RegisterSetExpandTreeNode(SetExpandTreeNodeDelegate handler) { SetExpandTreeNode = handler; }

		internal delegate bool UpdateSelectedTreeNodeDelegate(int taskID, int nodeId);
		internal static UpdateSelectedTreeNodeDelegate UpdateSelectedTreeNode;
		internal static void RegisterUpdateSelectedTreeNode(UpdateSelectedTreeNodeDelegate handler) { UpdateSelectedTreeNode = handler; }

		internal delegate int GetSelectedTreeNodeDelegate(int taskID);
		internal static GetSelectedTreeNodeDelegate GetSelectedTreeNode;
		internal static void RegisterGetSelectedTreeNode(GetSelectedTreeNodeDelegate handler) { GetSelectedTreeNode = handler; }

		internal delegate void SetTreeNodeChildrenRetrievedDelegate(int taskID, int nodeId, bool val);
		internal static SetTreeNodeChildrenRetrievedDelegate SetTreeNodeChildrenRetrieved;
		internal static void RegisterSetTreeNodeChildrenRetrieved(SetTreeNodeChildrenRetrievedDelegate handler) { SetTreeNodeChildrenRetrieved = handler; }

		internal delegate int GetDestTreeNodeOnMoveDelegate(int taskID, ref int nodeId, char direction, char unit);
		internal static GetDestTreeNodeOnMoveDelegate GetDestTreeNodeOnMove;
		internal static void RegisterGetDestTreeNodeOnMove(GetDestTreeNodeOnMoveDelegate handler) { GetDestTreeNodeOnMove = handler; }

		internal delegate int GetTreeNodeLevelDelegate(int taskID, int nodeId);
		internal static GetTreeNodeLevelDelegate GetTreeNodeLevel;
		internal static void RegisterGetTreeNodeLevel(GetTreeNodeLevelDelegate handler) { GetTreeNodeLevel = handler; }

		internal delegate int GetTreeNodeParentDelegate(int taskID, int nodeId);
		internal static GetTreeNodeParentDelegate GetTreeNodeParent;
		internal static void RegisterGetTreeNodeParent(GetTreeNodeParentDelegate handler) { GetTreeNodeParent = handler; }

		internal delegate void ShowTreeTempEditorDelegate(int taskID);
		internal static ShowTreeTempEditorDelegate ShowTreeTempEditor;
		internal static void RegisterShowTreeTempEditor(ShowTreeTempEditorDelegate handler) { ShowTreeTempEditor = handler; }

		internal delegate int GetNumberOfChildNodesDelegate(int taskID, int nodeId, bool directChildsOnly);
		internal static GetNumberOfChildNodesDelegate GetNumberOfChildNodes;
		internal static void RegisterGetNumberOfChildNodes(GetNumberOfChildNodesDelegate handler) { GetNumberOfChildNodes = handler; }

		internal delegate int GetTreeNodeAfterDelDelegate(int taskID, int nodeId, bool gotoNextNode);
		internal static GetTreeNodeAfterDelDelegate GetTreeNodeAfterDel;
		internal static void RegisterGetTreeNodeAfterDel(GetTreeNodeAfterDelDelegate handler) { GetTreeNodeAfterDel = handler; }

		internal delegate void DeleteTreeNodeDelegate(int taskID, int nodeId);
		internal static DeleteTreeNodeDelegate DeleteTreeNode;
		internal static void RegisterDeleteTreeNode(DeleteTreeNodeDelegate handler) { DeleteTreeNode = handler; }

		internal delegate bool IsTreeNodeAncestorDelegate(int taskID, int ancestorNodeId, int childNodeId);
		internal static IsTreeNodeAncestorDelegate IsTreeNodeAncestor;
		internal static void RegisterIsTreeNodeAncestor(IsTreeNodeAncestorDelegate handler) { IsTreeNodeAncestor = handler; }

		internal delegate void MoveTreeNodeDelegate(int taskID, int nodeId, int afterNodeId);
		internal static MoveTreeNodeDelegate MoveTreeNode;
		internal static void RegisterMoveTreeNode(MoveTreeNodeDelegate handler) { MoveTreeNode = handler; }

		internal delegate void CleanTreeDelegate(int taskID);
		internal static CleanTreeDelegate CleanTree;
		internal static void RegisterCleanTree(CleanTreeDelegate handler) { CleanTree = handler; }

		internal delegate string GetSelectedIndicesDelegate(int taskID, int ditIdx);
		internal static GetSelectedIndicesDelegate GetSelectedIndices;
		internal static void RegisterGetSelectedIndices(GetSelectedIndicesDelegate handler) { GetSelectedIndices = handler; }

		internal delegate void UnmanagedToManagedSampleMethodDelegate(ref int intDataRef, ref IntPtr wcStrPtr, ref IntPtr refUnmanagedSampleClass);
		internal static UnmanagedToManagedSampleMethodDelegate UnmanagedToManagedSampleMethod;
		internal static void RegisterUnmanagedToManagedSampleMethod(UnmanagedToManagedSampleMethodDelegate handler) { UnmanagedToManagedSampleMethod = handler; }

		internal delegate void FreeAllocatedMemoryDelegate(ref IntPtr dataPtr);
		internal static FreeAllocatedMemoryDelegate FreeAllocatedMemory;
		internal static void RegisterFreeAllocatedMemory(FreeAllocatedMemoryDelegate handler) { FreeAllocatedMemory = handler; }

		internal delegate void InitiateLoadingDataTableDelegate(int taskID);
		internal static InitiateLoadingDataTableDelegate InitiateLoadingDataTable;
		internal static void RegisterInitiateLoadingDataTable(InitiateLoadingDataTableDelegate handler) { InitiateLoadingDataTable = handler; }

		internal delegate void TerminateLoadingDataTableDelegate(int taskID);
		internal static TerminateLoadingDataTableDelegate TerminateLoadingDataTable;
		internal static void RegisterTerminateLoadingDataTable(TerminateLoadingDataTableDelegate handler) { TerminateLoadingDataTable = handler; }

		internal delegate int InsertRowInDataViewControlDelegate(int taskID);
		internal static InsertRowInDataViewControlDelegate InsertRowInDataViewControl;
		internal static void RegisterInsertRowInDataViewControl(InsertRowInDataViewControlDelegate handler) { InsertRowInDataViewControl = handler; }

		internal delegate void DeleteRowFromDataViewControlDelegate(int taskID, int rowIdx, ref int nextPosIsn, ref int nextRowIdx);
		internal static DeleteRowFromDataViewControlDelegate DeleteRowFromDataViewControl;
		internal static void RegisterDeleteRowFromDataViewControl(DeleteRowFromDataViewControlDelegate handler) { DeleteRowFromDataViewControl = handler; }

		internal delegate void ComputeAndRefreshDataViewColumnValueDelegate(int taskID, int fldIdx);
		internal static ComputeAndRefreshDataViewColumnValueDelegate ComputeAndRefreshDataViewColumnValue;
		internal static void RegisterComputeAndRefreshDataViewColumnValue(ComputeAndRefreshDataViewColumnValueDelegate handler) { ComputeAndRefreshDataViewColumnValue = handler; }

		internal delegate void RejectDataViewControlChangesDelegate(int taskID, int pos, int fldIdx);
		internal static RejectDataViewControlChangesDelegate RejectDataViewControlChanges;
		internal static void RegisterRejectDataViewControlChanges(RejectDataViewControlChangesDelegate handler) { RejectDataViewControlChanges = handler; }

		internal delegate int InvokeOSDelegate(string osCommand, bool wait, bool blockUI, int show, ref string errMsg, ref int exitCode);
		internal static InvokeOSDelegate InvokeOS;
		internal static void RegisterInvokeOS(InvokeOSDelegate handler) { InvokeOS = handler; }

		internal delegate int InvokeUDPInGUIThreadDelegate(double contextID);
		internal static InvokeUDPInGUIThreadDelegate InvokeUDPInGUIThread;
		internal static void RegisterInvokeUDPInGUIThread(InvokeUDPInGUIThreadDelegate handler) { InvokeUDPInGUIThread = handler; }

		internal delegate int OpenCounterProgressScreenDelegate(double contextID, int taskID, string title);
		internal static OpenCounterProgressScreenDelegate OpenCounterProgressScreen;
		internal static void RegisterOpenCounterProgressScreen(OpenCounterProgressScreenDelegate handler) { OpenCounterProgressScreen = handler; }

		internal delegate void UpdateCounterProgressScreenDelegate(int screenID, int counter);
		internal static UpdateCounterProgressScreenDelegate UpdateCounterProgressScreen;
		internal static void RegisterUpdateCounterProgressScreen(UpdateCounterProgressScreenDelegate handler) { UpdateCounterProgressScreen = handler; }

		internal delegate void CloseCounterProgressScreenDelegate(int screenID);
		internal static CloseCounterProgressScreenDelegate CloseCounterProgressScreen;
		internal static void RegisterCloseCounterProgressScreen(CloseCounterProgressScreenDelegate handler) { CloseCounterProgressScreen = handler; }

		internal delegate string ExecuteWSGatewayRequestDelegate(int assemblyHashCode, string wcfClientProxyClassName, string methodName, string wcfEndpointElementName, string request, string createMember, string updateMember, string deleteMember);
		internal static ExecuteWSGatewayRequestDelegate ExecuteWSGatewayRequest;
		internal static void RegisterExecuteWSGatewayRequest(ExecuteWSGatewayRequestDelegate handler) { ExecuteWSGatewayRequest = handler; }

		internal delegate void PrintPreviewSetCursorDelegate(IntPtr prnPrevData);
		internal static PrintPreviewSetCursorDelegate PrintPreviewSetCursor;
		internal static void RegisterPrintPreviewSetCursor(PrintPreviewSetCursorDelegate handler) { PrintPreviewSetCursor = handler; }

		internal delegate void PrintPreviewStartDelegate(double contextID, IntPtr ioPtr, int copies, bool enablePDlg, uint callerWindowTaskId);
		internal static PrintPreviewStartDelegate PrintPreviewStart;
		internal static void RegisterPrintPreviewStart(PrintPreviewStartDelegate handler) { PrintPreviewStart = handler; }

		internal delegate void PrintPreviewUpdateDelegate(IntPtr prnPrevData);
		internal static PrintPreviewUpdateDelegate PrintPreviewUpdate;
		internal static void RegisterPrintPreviewUpdate(PrintPreviewUpdateDelegate handler) { PrintPreviewUpdate = handler; }

		internal delegate void CreateRichWindowDelegate(double contextID, IntPtr ctrlPtr, IntPtr prmPtr, uint style, uint dwExStyle);
		internal static CreateRichWindowDelegate CreateRichWindow;
		internal static void RegisterCreateRichWindow(CreateRichWindowDelegate handler) { CreateRichWindow = handler; }

		internal delegate void PrintPreviewCloseDelegate(IntPtr printPreviewData, IntPtr hWnd);
		internal static PrintPreviewCloseDelegate PrintPreviewClose;
		internal static void RegisterPrintPreviewClose(PrintPreviewCloseDelegate handler) { PrintPreviewClose = handler; }

		internal delegate IntPtr PrintPreviewGetActiveFormDelegate();
		internal static PrintPreviewGetActiveFormDelegate PrintPreviewGetActiveForm;
		internal static void RegisterPrintPreviewGetActiveForm(PrintPreviewGetActiveFormDelegate handler) { PrintPreviewGetActiveForm = handler; }

		internal delegate IntPtr CreateGuiWindowDelegate(uint exStyle, string className, string windowName, uint style, int x, int y, int width, int height, IntPtr hwndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lParam);
		internal static CreateGuiWindowDelegate CreateGuiWindow;
		internal static void RegisterCreateGuiWindow(CreateGuiWindowDelegate handler) { CreateGuiWindow = handler; }

		internal delegate void DestroyGuiWindowDelegate(IntPtr hWndPtr);
		internal static DestroyGuiWindowDelegate DestroyGuiWindow;
		internal static void RegisterDestroyGuiWindow(DestroyGuiWindowDelegate handler) { DestroyGuiWindow = handler; }

		internal delegate void PrintPreviewShowDelegate(IntPtr hWnd);
		internal static PrintPreviewShowDelegate PrintPreviewShow;
		internal static void RegisterPrintPreviewShow(PrintPreviewShowDelegate handler) { PrintPreviewShow = handler; }

		internal delegate int ShowPrintDialogDelegate(IntPtr gpd);
		internal static ShowPrintDialogDelegate ShowPrintDialog;
		internal static void RegisterShowPrintDialog(ShowPrintDialogDelegate handler) { ShowPrintDialog = handler; }

		internal delegate void SendCharDelegate(int taskID, int ditIdx, int line, char chr);
		internal static SendCharDelegate SendChar;
		internal static void RegisterSendChar(SendCharDelegate handler) { SendChar = handler; }

		internal delegate void SetVScrollPageSizeDelegate(int taskID, int pageSize);
		internal static SetVScrollPageSizeDelegate SetVScrollPageSize;
		internal static void RegisterSetVScrollPageSize(SetVScrollPageSizeDelegate handler) { SetVScrollPageSize = handler; }

		internal delegate void EraseLastControlInfoDelegate(double contextID);
		internal static EraseLastControlInfoDelegate EraseLastControlInfo;
		internal static void RegisterEraseLastControlInfo(EraseLastControlInfoDelegate handler) { EraseLastControlInfo = handler; }

	}
}
