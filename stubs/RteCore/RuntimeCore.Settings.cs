// Stand-in for the runtime engine's native core: the neutral start-up settings it reports and
// the requests it takes without effect here (program, OS command and user event menu entries,
// printing, native windows, .NET events).
using System;

namespace com.torrimex.rte.core
{
	internal partial class RuntimeCore
	{
		internal void HandleHelpInvokedOnMenu(long contextID, int taskTag, int help) { }
		internal void ProcessTimerEvent(long contextID, int timerHdl) { }
		internal void AddBrowserTextChangeEvent(int action, long contextID, int taskTag, int ditIdx, string text) {  }
		internal void AddColumnFilterEvent(long contextID, int taskTag, int ditIdx, string columnHeader, int index, int x, int y, int width, int height) {  }
		internal void ApplyTabOrderAfterTableReorder(long contextID, int taskTag, int[] tabOrderList) {  }
		internal bool Authenticate(string userId, string password) { return false; }
		internal bool CanReplaceDecimalSeparator() { return true; }
		internal void CopyData(long contextID, IntPtr copyData) {  }
		internal IntPtr CreateGuiWindow(uint exStyle, string className, string windowName, uint style, int x, int y, int width, int height, IntPtr hwndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lParam) { return IntPtr.Zero; }
		internal void CreateRichWindow(long contextID, IntPtr ctrlPtr, IntPtr prmPtr, uint style, uint dwExStyle) {  }
		internal void DestroyGuiWindow(IntPtr hWndPtr) {  }
		internal void EnablePaste(long contextID, bool enable) {  }
		internal bool GetAccessTest() { return false; }
		internal ulong GetActionCount(long contextID, int taskTag, int actToFind, char raisedBy) { return 0; }
		internal int GetAncestorTaskID(long contextID, int taskTag, int generation) { return generation == 0 ? taskTag : 0; }
		internal bool GetBackgroundMode() { return false; }
		internal int GetCentury(int compIdx) { return 1920; }
		internal int GetCodePage() { return 1252; }
		internal string GetControlsPersistencyPath() { return string.Empty; }
		internal int GetDNControlKey(long contextID, int ditIdx) { return 0; }
		internal int GetDVControlPosition(long contextID, int taskTag) { return 0; }
		internal string GetDataViewContent(long contextID, int generation, string taskVarList) { return string.Empty; }
		internal char GetDate() { return '/'; }
		internal char GetDateMode(int compIdx) { return 'E'; }
		internal int GetDebugLevel() { return 0; }
		internal char GetDecimal() { return '.'; }
		internal int GetDefaultColor() { return 0; }
		internal int GetDefaultDisabledColor() { return 0; }
		internal int GetDefaultFocusColor() { return 0; }
		internal string GetDropUserFormats(long contextID) { return string.Empty; }
		internal string GetExtraGengo(int idx) { return string.Empty; }
		internal string GetGUID() { return "{00000000-0000-0000-0000-000000000001}"; }
		internal string GetHelpFile() { return string.Empty; }
		internal bool GetImeAutoOff() { return false; }
		internal char GetLanguage() { return ' '; }
		internal int GetLocalMagicFlag(int flg, int defval) { return defval; }
		internal string GetMessageString(int msgId) { return "Message " + msgId; }
		internal int GetSignificantNumSize() { return 18; }
		internal int GetSpecialAcceleratorTiming() { return 0; }
		internal bool GetSpecialAnsiBlobCheckNull() { return false; }
		internal bool GetSpecialComboShowBorder() { return false; }
		internal bool GetSpecialDisableMouseWheel() { return false; }
		internal bool GetSpecialDotNetAllowZeroDate() { return false; }
		internal bool GetSpecialEditLeftAlign() { return false; }
		internal int GetSpecialEditOwnerDrawBorder() { return 0; }
		internal bool GetSpecialEditShiftRightAligned() { return false; }
		internal bool GetSpecialEngLogon() { return false; }
		internal bool GetSpecialFirstRangeOnEmptyField() { return false; }
		internal bool GetSpecialFlatEditOnClassicTheme() { return false; }
		internal bool GetSpecialIgnoreBGinModify() { return false; }
		internal bool GetSpecialIgnoreButtonFormat() { return false; }
		internal int GetSpecialKeyboardBuffering() { return 0; }
		internal bool GetSpecialLegacyTrimRange() { return false; }
		internal bool GetSpecialLogInternalExceptions() { return false; }
		internal bool GetSpecialMainDisplayReevaluateOnVisibilityChange() { return false; }
		internal bool GetSpecialNumpadPlusChar() { return false; }
		internal bool GetSpecialOldZorder() { return false; }
		internal bool GetSpecialRadioSpacingV9Compatibility() { return false; }
		internal bool GetSpecialRenderEditAndTextAsControls() { return false; }
		internal bool GetSpecialRestoreMaximizedForm() { return false; }
		internal bool GetSpecialReuseTableEditor() { return false; }
		internal bool GetSpecialSwfControlNameProperty() { return false; }
		internal bool GetSpecialSwipeFlickeringRemoval() { return false; }
		internal bool GetSpecialTableReduceTitleHeight() { return false; }
		internal bool GetSpecialTextSizeFactoring() { return false; }
		internal bool GetSpecialUseBGColorForDisabledEdit() { return false; }
		internal bool GetSpecialUseColorForRadio() { return false; }
		internal int GetTaskDepth(long contextID, int taskID) { return 1; }
		internal char GetThousands() { return ','; }
		internal char GetTime() { return ':'; }
		internal int GetTooltipTimeout() { return 0; }
		internal int GetTriggeringTaskID(long contextID, int taskID) { return 0; }
		internal bool GetWindowsXPThemes() { return false; }
		internal void HandleOSCommandMenuSelection(long contextID, string osCommand, bool wait, int show, bool isFromAccKey) {  }
		internal void HandleProgramMenuSelection(long contextID, int prgIdx, int compIdx, int menuCtlIdx, int[] prgArgs, int retCtxIdVee, int srcContext, bool callFromAccKey) {  }
		internal void HandleUserEventMenuSelection(long contextID, int userEvtIdx, int userEvtCompIndex, int menuCtlIdx, int[] paramList, string destContext) {  }
		internal int InvokeUDP(double contextId) { return 0; }
		internal bool IsBatchRunningInContext(long contextID) { return false; }
		internal bool IsTaskInExitingEditMode(long contextID, int taskID) { return false; }
		internal void PrintPreviewClose(IntPtr printPreviewDataPtr) {  }
		internal void PrintPreviewSetCursor(IntPtr printPreviewDataPtr) {  }
		internal void PrintPreviewStart(long contextID, IntPtr ioPtr, int copies, bool enablePDlg, IntPtr hWnd) {  }
		internal void PrintPreviewUpdate(IntPtr prnPrevData) {  }
		internal void ProcessDotNetEvent(long contextID, int taskTag, int ditIdx, string eventName, int senderDNObjectsCollectionKey, int[] parametersDNObjectsCollectionKeys) {  }
		internal void RaiseContextSwitchEvents(double gotFocusCtxID, double lostFocusCtxID) {  }
		internal void ResetDNFieldNullVal(long contextID, int ditIdx) {  }
		internal void SetItemVal(long contextID, int itmIdx, int dnMemberInfoCollectionKey) {  }
		internal void SetModal(long contextID, int taskTag, bool on) {  }
		internal int ShowPrintDialog(IntPtr gpd) { return 0; }
		internal void SubformRefresh(long contextID, int taskTag, int ditIdx, bool isHidden) {  }
		internal void TerminateCore() {  }
		internal string TranslateByMLS(long contextID, string mlsString) { return mlsString; }
		internal string TranslateLogicalName(long contextID, string logicalName) { return logicalName; }
		internal void UpdateHiddenControlsList(long contextID, int taskTag, int[] isnList) {  }
		internal void UpdateTabOrderFromRuntimDesigner(long contextID, int taskTag, int[] isnList, int[] tabIndexList) {  }
	}
}
