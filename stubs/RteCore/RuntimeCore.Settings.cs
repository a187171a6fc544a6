// Stand-in for the runtime engine's native core: the neutral start-up settings it reports and
// the requests it takes without effect here (program, OS command and user event menu entries,
// printing, native windows, .NET events).
using System;

namespace com.torrimex.rte.core
{
	internal partial class RuntimeCore
	{
		internal void HandleHelpInvokedOnMenu(long p0, int p1, int p2) { }
		internal void ProcessTimerEvent(long p0, int p1) { }
		internal void AddBrowserTextChangeEvent(int p0, long p1, int p2, int p3, string p4) {  }
		internal void AddColumnFilterEvent(long p0, int p1, int p2, string p3, int p4, int p5, int p6, int p7, int p8) {  }
		internal void ApplyTabOrderAfterTableReorder(long p0, int p1, int[] p2) {  }
		internal bool Authenticate(string p0, string p1) { return false; }
		internal bool CanReplaceDecimalSeparator() { return true; }
		internal void CopyData(long p0, IntPtr p1) {  }
		internal IntPtr CreateGuiWindow(uint p0, string p1, string p2, uint p3, int p4, int p5, int p6, int p7, IntPtr p8, IntPtr p9, IntPtr p10, IntPtr p11) { return IntPtr.Zero; }
		internal void CreateRichWindow(long p0, IntPtr p1, IntPtr p2, uint p3, uint p4) {  }
		internal void DestroyGuiWindow(IntPtr p0) {  }
		internal void EnablePaste(long p0, bool p1) {  }
		internal bool GetAccessTest() { return false; }
		internal ulong GetActionCount(long p0, int p1, int p2, char p3) { return 0; }
		internal int GetAncestorTaskID(long p0, int p1, int p2) { return p2 == 0 ? p1 : 0; }
		internal bool GetBackgroundMode() { return false; }
		internal int GetCentury(int p0) { return 1920; }
		internal int GetCodePage() { return 1252; }
		internal string GetControlsPersistencyPath() { return string.Empty; }
		internal int GetDNControlKey(long p0, int p1) { return 0; }
		internal int GetDVControlPosition(long p0, int p1) { return 0; }
		internal string GetDataViewContent(long p0, int p1, string p2) { return string.Empty; }
		internal char GetDate() { return '/'; }
		internal char GetDateMode(int p0) { return 'E'; }
		internal int GetDebugLevel() { return 0; }
		internal char GetDecimal() { return '.'; }
		internal int GetDefaultColor() { return 0; }
		internal int GetDefaultDisabledColor() { return 0; }
		internal int GetDefaultFocusColor() { return 0; }
		internal string GetDropUserFormats(long p0) { return string.Empty; }
		internal string GetExtraGengo(int p0) { return string.Empty; }
		internal string GetGUID() { return "{00000000-0000-0000-0000-000000000001}"; }
		internal string GetHelpFile() { return string.Empty; }
		internal bool GetImeAutoOff() { return false; }
		internal char GetLanguage() { return ' '; }
		internal int GetLocalMagicFlag(int p0, int p1) { return p1; }
		internal string GetMessageString(int p0) { return "Message " + p0; }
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
		internal int GetTaskDepth(long p0, int p1) { return 1; }
		internal char GetThousands() { return ','; }
		internal char GetTime() { return ':'; }
		internal int GetTooltipTimeout() { return 0; }
		internal int GetTriggeringTaskID(long p0, int p1) { return 0; }
		internal bool GetWindowsXPThemes() { return false; }
		internal void HandleOSCommandMenuSelection(long p0, string p1, bool p2, int p3, bool p4) {  }
		internal void HandleProgramMenuSelection(long p0, int p1, int p2, int p3, int[] p4, int p5, int p6, bool p7) {  }
		internal void HandleUserEventMenuSelection(long p0, int p1, int p2, int p3, int[] p4, string p5) {  }
		internal int InvokeUDP(double p0) { return 0; }
		internal bool IsBatchRunningInContext(long p0) { return false; }
		internal bool IsTaskInExitingEditMode(long p0, int p1) { return false; }
		internal void PrintPreviewClose(IntPtr p0) {  }
		internal void PrintPreviewSetCursor(IntPtr p0) {  }
		internal void PrintPreviewStart(long p0, IntPtr p1, int p2, bool p3, IntPtr p4) {  }
		internal void PrintPreviewUpdate(IntPtr p0) {  }
		internal void ProcessDotNetEvent(long p0, int p1, int p2, string p3, int p4, int[] p5) {  }
		internal void RaiseContextSwitchEvents(double p0, double p1) {  }
		internal void ResetDNFieldNullVal(long p0, int p1) {  }
		internal void SetItemVal(long p0, int p1, int p2) {  }
		internal void SetModal(long p0, int p1, bool p2) {  }
		internal int ShowPrintDialog(IntPtr p0) { return 0; }
		internal void SubformRefresh(long p0, int p1, int p2, bool p3) {  }
		internal void TerminateCore() {  }
		internal string TranslateByMLS(long p0, string p1) { return p1; }
		internal string TranslateLogicalName(long p0, string p1) { return p1; }
		internal void UpdateHiddenControlsList(long p0, int p1, int[] p2) {  }
		internal void UpdateTabOrderFromRuntimDesigner(long p0, int p1, int[] p2, int[] p3) {  }
	}
}
