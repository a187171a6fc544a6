// The bridge from the runtime engine to its core: every call the engine makes into the core.
// Values cross as managed values; where the engine's protocol hands over native memory (strings,
// expression values, index lists), the bridge allocates, reads and frees it here.
using System;
using System.Runtime.InteropServices;
using System.Text;
using com.torrimex.rte.core;
using SharedTypes_Managed;

namespace com.torrimex.rte
{
	internal class CoreExecutorGateway
	{
		#region memory
		internal void DeAllocateUnmanagedMemoryForInt(IntPtr p0)
		{
			Marshal.FreeHGlobal(p0);
		}

		internal void DeAllocateUnmanagedMemoryForString(IntPtr p0)
		{
			Marshal.FreeHGlobal(p0);
		}

		internal void FreeUnmanagedIntPtr(IntPtr p0)
		{
			if (p0 != IntPtr.Zero)
				Marshal.FreeHGlobal(p0);
		}

		/// <summary>
		/// A new expression value of the type, with a data buffer of the size.
		/// </summary>
		internal IntPtr MemAllocForExpResult(long p0, char p1, int p2)
		{
			ManagedExpVal expVal = new ManagedExpVal { attr = (sbyte)p1, len = p2, data = Marshal.AllocHGlobal(Math.Max(p2, 1)) };
			return ToPtr(expVal);
		}

		private static IntPtr ToPtr(ManagedExpVal expVal)
		{
			IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ManagedExpVal)));
			Marshal.StructureToPtr(expVal, ptr, false);
			return ptr;
		}

		/// <summary>
		/// An expression value in the engine's native form: numbers as their invariant text, alpha
		/// in the ANSI code page, unicode as UTF-16, logicals as one byte.
		/// </summary>
		private static IntPtr ToExpValPtr(char attr, string value)
		{
			byte[] bytes;
			switch (attr)
			{
				case 'U': bytes = Encoding.Unicode.GetBytes(value ?? ""); break;
				case 'B': bytes = BitConverter.GetBytes(value == "1"); break;
				case 'A': bytes = Encoding.Default.GetBytes(value ?? ""); break;
				default: bytes = Encoding.ASCII.GetBytes(value ?? ""); break;
			}
			ManagedExpVal expVal = new ManagedExpVal { attr = (sbyte)attr, isNull = (byte)(value == null ? 1 : 0), len = bytes.Length, data = Marshal.AllocHGlobal(Math.Max(bytes.Length, 1)) };
			Marshal.Copy(bytes, 0, expVal.data, bytes.Length);
			return ToPtr(expVal);
		}

		private static int[] ToArray(IntPtr ptr, int length)
		{
			int[] values = new int[length];
			if (ptr != IntPtr.Zero && length > 0)
				Marshal.Copy(ptr, values, 0, length);
			return values;
		}
		#endregion

		#region values
		internal void GetFieldValue(long p0, int p1, int p2, ref IntPtr p3, ref bool p4)
		{
			string value;
			RuntimeCore.Instance.GetFieldValue(p0, p1, p2, out value, out p4);
			p3 = Marshal.StringToHGlobalUni(value ?? "");
		}

		internal IntPtr EvaluateExpression(long p0, int p1, int p2, char p3, bool p4, char p5)
		{
			return ToExpValPtr(p3, RuntimeCore.Instance.EvaluateExpression(p0, p1, p2, p3));
		}

		internal IntPtr GetItemVal(long p0, int p1)
		{
			char attr;
			string value = RuntimeCore.Instance.GetItemVal(p0, p1, out attr);
			return ToExpValPtr(attr, value);
		}

		internal void GetDNControlEventsDetails(long p0, int p1, ref IntPtr p2, ref IntPtr p3)
		{
			p2 = Marshal.AllocHGlobal(sizeof(int));
			Marshal.WriteInt32(p2, 0);
			p3 = Marshal.StringToHGlobalAnsi("");
		}

		internal void ProcessDotNetEvent(long p0, int p1, int p2, string p3, int p4, IntPtr p5, int p6)
		{
			RuntimeCore.Instance.ProcessDotNetEvent(p0, p1, p2, p3, p4, ToArray(p5, p6));
		}

		/// <summary>
		/// The sample round trip of the bridge: the string comes back reversed and the int doubled.
		/// </summary>
		internal void ManagedToUnmanagedSampleMethod(string p0, int p1, double p2, bool p3, IntPtr p4, int p5, ref IntPtr p6, ref IntPtr p7, IntPtr p8, int p9)
		{
			char[] chars = (p0 ?? "").ToCharArray();
			Array.Reverse(chars);
			p6 = Marshal.StringToHGlobalAnsi(new string(chars));
			p7 = Marshal.AllocHGlobal(sizeof(int));
			Marshal.WriteInt32(p7, p1 * 2);
		}
		#endregion

		#region lists
		internal void ApplyTabOrderAfterTableReorder(long p0, int p1, IntPtr p2, int p3)
		{
			RuntimeCore.Instance.ApplyTabOrderAfterTableReorder(p0, p1, ToArray(p2, p3));
		}

		internal void UpdateTabOrderFromRuntimDesigner(long p0, int p1, IntPtr p2, IntPtr p3, int p4)
		{
			RuntimeCore.Instance.UpdateTabOrderFromRuntimDesigner(p0, p1, ToArray(p2, p4), ToArray(p3, p4));
		}

		internal void UpdateHiddenControlsList(long p0, int p1, IntPtr p2, int p3)
		{
			RuntimeCore.Instance.UpdateHiddenControlsList(p0, p1, ToArray(p2, p3));
		}

		internal void HandleInternalEventMenuSelection(long p0, int p1, IntPtr p2, int p3, string p4)
		{
			RuntimeCore.Instance.HandleInternalEventMenuSelection(p0, p1, ToArray(p2, p3), p4);
		}

		internal void HandleUserEventMenuSelection(long p0, int p1, int p2, int p3, IntPtr p4, int p5, string p6)
		{
			RuntimeCore.Instance.HandleUserEventMenuSelection(p0, p1, p2, p3, ToArray(p4, p5), p6);
		}

		internal void HandleProgramMenuSelection(long p0, int p1, int p2, int p3, IntPtr p4, int p5, int p6, int p7, bool p8)
		{
			RuntimeCore.Instance.HandleProgramMenuSelection(p0, p1, p2, p3, ToArray(p4, p5), p6, p7, p8);
		}
		#endregion

		#region calls
		internal void HandleHelpInvokedOnMenu(long p0, int p1, int p2)
		{
			RuntimeCore.Instance.HandleHelpInvokedOnMenu(p0, p1, p2);
		}


		internal void AddAction(long p0, int p1, int p2, int p3, int p4, int p5, int p6, bool p7, bool p8, char p9, bool p10)
		{
			RuntimeCore.Instance.AddAction(p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10);
		}

		internal void AddBrowserTextChangeEvent(int p0, long p1, int p2, int p3, string p4)
		{
			RuntimeCore.Instance.AddBrowserTextChangeEvent(p0, p1, p2, p3, p4);
		}

		internal void AddColumnClickEvent(long p0, int p1, int p2, int p3, int p4, string p5)
		{
			RuntimeCore.Instance.AddColumnClickEvent(p0, p1, p2, p3, p4, p5);
		}

		internal void AddColumnFilterEvent(long p0, int p1, int p2, string p3, int p4, int p5, int p6, int p7, int p8)
		{
			RuntimeCore.Instance.AddColumnFilterEvent(p0, p1, p2, p3, p4, p5, p6, p7, p8);
		}

		internal void AddKeyboardEvent(long p0, int p1, int p2, bool p3, ushort p4, string p5, int p6, int p7, int p8, int p9, int p10, int p11, int p12, int p13)
		{
			RuntimeCore.Instance.AddKeyboardEvent(p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12, p13);
		}

		internal void AddTreeEvent(long p0, int p1, int p2, int p3, int p4)
		{
			RuntimeCore.Instance.AddTreeEvent(p0, p1, p2, p3, p4);
		}

		internal bool Authenticate(string p0, string p1)
		{
			return RuntimeCore.Instance.Authenticate(p0, p1);
		}

		internal bool CanReplaceDecimalSeparator()
		{
			return RuntimeCore.Instance.CanReplaceDecimalSeparator();
		}

		internal void CopyData(long p0, IntPtr p1)
		{
			RuntimeCore.Instance.CopyData(p0, p1);
		}

		internal IntPtr CreateGuiWindow(uint p0, string p1, string p2, uint p3, int p4, int p5, int p6, int p7, IntPtr p8, IntPtr p9, IntPtr p10, IntPtr p11)
		{
			return RuntimeCore.Instance.CreateGuiWindow(p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11);
		}

		internal void CreateRichWindow(long p0, IntPtr p1, IntPtr p2, uint p3, uint p4)
		{
			RuntimeCore.Instance.CreateRichWindow(p0, p1, p2, p3, p4);
		}

		internal void DestroyGuiWindow(IntPtr p0)
		{
			RuntimeCore.Instance.DestroyGuiWindow(p0);
		}

		internal void EnablePaste(long p0, bool p1)
		{
			RuntimeCore.Instance.EnablePaste(p0, p1);
		}

		internal void EventsLoop()
		{
			RuntimeCore.Instance.EventsLoop();
		}

		internal bool GetAccessTest()
		{
			return RuntimeCore.Instance.GetAccessTest();
		}

		internal ulong GetActionCount(long p0, int p1, int p2, char p3)
		{
			return RuntimeCore.Instance.GetActionCount(p0, p1, p2, p3);
		}

		internal int GetAncestorTaskID(long p0, int p1, int p2)
		{
			return RuntimeCore.Instance.GetAncestorTaskID(p0, p1, p2);
		}

		internal bool GetBackgroundMode()
		{
			return RuntimeCore.Instance.GetBackgroundMode();
		}

		internal int GetCentury(int p0)
		{
			return RuntimeCore.Instance.GetCentury(p0);
		}

		internal int GetCodePage()
		{
			return RuntimeCore.Instance.GetCodePage();
		}

		internal string GetControlsPersistencyPath()
		{
			return RuntimeCore.Instance.GetControlsPersistencyPath();
		}

		internal int GetDNControlKey(long p0, int p1)
		{
			return RuntimeCore.Instance.GetDNControlKey(p0, p1);
		}

		internal int GetDVControlPosition(long p0, int p1)
		{
			return RuntimeCore.Instance.GetDVControlPosition(p0, p1);
		}

		internal string GetDataViewContent(long p0, int p1, string p2)
		{
			return RuntimeCore.Instance.GetDataViewContent(p0, p1, p2);
		}

		internal char GetDate()
		{
			return RuntimeCore.Instance.GetDate();
		}

		internal char GetDateMode(int p0)
		{
			return RuntimeCore.Instance.GetDateMode(p0);
		}

		internal int GetDebugLevel()
		{
			return RuntimeCore.Instance.GetDebugLevel();
		}

		internal char GetDecimal()
		{
			return RuntimeCore.Instance.GetDecimal();
		}

		internal int GetDefaultColor()
		{
			return RuntimeCore.Instance.GetDefaultColor();
		}

		internal int GetDefaultDisabledColor()
		{
			return RuntimeCore.Instance.GetDefaultDisabledColor();
		}

		internal int GetDefaultFocusColor()
		{
			return RuntimeCore.Instance.GetDefaultFocusColor();
		}

		internal string GetDropUserFormats(long p0)
		{
			return RuntimeCore.Instance.GetDropUserFormats(p0);
		}

		internal string GetExtraGengo(int p0)
		{
			return RuntimeCore.Instance.GetExtraGengo(p0);
		}

		internal string GetGUID()
		{
			return RuntimeCore.Instance.GetGUID();
		}

		internal string GetHelpFile()
		{
			return RuntimeCore.Instance.GetHelpFile();
		}

		internal bool GetImeAutoOff()
		{
			return RuntimeCore.Instance.GetImeAutoOff();
		}

		internal char GetLanguage()
		{
			return RuntimeCore.Instance.GetLanguage();
		}

		internal int GetLocalMagicFlag(int p0, int p1)
		{
			return RuntimeCore.Instance.GetLocalMagicFlag(p0, p1);
		}

		internal string GetMessageString(int p0)
		{
			return RuntimeCore.Instance.GetMessageString(p0);
		}

		internal int GetSignificantNumSize()
		{
			return RuntimeCore.Instance.GetSignificantNumSize();
		}

		internal int GetSpecialAcceleratorTiming()
		{
			return RuntimeCore.Instance.GetSpecialAcceleratorTiming();
		}

		internal bool GetSpecialAnsiBlobCheckNull()
		{
			return RuntimeCore.Instance.GetSpecialAnsiBlobCheckNull();
		}

		internal bool GetSpecialComboShowBorder()
		{
			return RuntimeCore.Instance.GetSpecialComboShowBorder();
		}

		internal bool GetSpecialDisableMouseWheel()
		{
			return RuntimeCore.Instance.GetSpecialDisableMouseWheel();
		}

		internal bool GetSpecialDotNetAllowZeroDate()
		{
			return RuntimeCore.Instance.GetSpecialDotNetAllowZeroDate();
		}

		internal bool GetSpecialEditLeftAlign()
		{
			return RuntimeCore.Instance.GetSpecialEditLeftAlign();
		}

		internal int GetSpecialEditOwnerDrawBorder()
		{
			return RuntimeCore.Instance.GetSpecialEditOwnerDrawBorder();
		}

		internal bool GetSpecialEditShiftRightAligned()
		{
			return RuntimeCore.Instance.GetSpecialEditShiftRightAligned();
		}

		internal bool GetSpecialEngLogon()
		{
			return RuntimeCore.Instance.GetSpecialEngLogon();
		}

		internal bool GetSpecialFirstRangeOnEmptyField()
		{
			return RuntimeCore.Instance.GetSpecialFirstRangeOnEmptyField();
		}

		internal bool GetSpecialFlatEditOnClassicTheme()
		{
			return RuntimeCore.Instance.GetSpecialFlatEditOnClassicTheme();
		}

		internal bool GetSpecialIgnoreBGinModify()
		{
			return RuntimeCore.Instance.GetSpecialIgnoreBGinModify();
		}

		internal bool GetSpecialIgnoreButtonFormat()
		{
			return RuntimeCore.Instance.GetSpecialIgnoreButtonFormat();
		}

		internal int GetSpecialKeyboardBuffering()
		{
			return RuntimeCore.Instance.GetSpecialKeyboardBuffering();
		}

		internal bool GetSpecialLegacyTrimRange()
		{
			return RuntimeCore.Instance.GetSpecialLegacyTrimRange();
		}

		internal bool GetSpecialLogInternalExceptions()
		{
			return RuntimeCore.Instance.GetSpecialLogInternalExceptions();
		}

		internal bool GetSpecialMainDisplayReevaluateOnVisibilityChange()
		{
			return RuntimeCore.Instance.GetSpecialMainDisplayReevaluateOnVisibilityChange();
		}

		internal bool GetSpecialNumpadPlusChar()
		{
			return RuntimeCore.Instance.GetSpecialNumpadPlusChar();
		}

		internal bool GetSpecialOldZorder()
		{
			return RuntimeCore.Instance.GetSpecialOldZorder();
		}

		internal bool GetSpecialRadioSpacingV9Compatibility()
		{
			return RuntimeCore.Instance.GetSpecialRadioSpacingV9Compatibility();
		}

		internal bool GetSpecialRenderEditAndTextAsControls()
		{
			return RuntimeCore.Instance.GetSpecialRenderEditAndTextAsControls();
		}

		internal bool GetSpecialRestoreMaximizedForm()
		{
			return RuntimeCore.Instance.GetSpecialRestoreMaximizedForm();
		}

		internal bool GetSpecialReuseTableEditor()
		{
			return RuntimeCore.Instance.GetSpecialReuseTableEditor();
		}

		internal bool GetSpecialSwfControlNameProperty()
		{
			return RuntimeCore.Instance.GetSpecialSwfControlNameProperty();
		}

		internal bool GetSpecialSwipeFlickeringRemoval()
		{
			return RuntimeCore.Instance.GetSpecialSwipeFlickeringRemoval();
		}

		internal bool GetSpecialTableReduceTitleHeight()
		{
			return RuntimeCore.Instance.GetSpecialTableReduceTitleHeight();
		}

		internal bool GetSpecialTextSizeFactoring()
		{
			return RuntimeCore.Instance.GetSpecialTextSizeFactoring();
		}

		internal bool GetSpecialUseBGColorForDisabledEdit()
		{
			return RuntimeCore.Instance.GetSpecialUseBGColorForDisabledEdit();
		}

		internal bool GetSpecialUseColorForRadio()
		{
			return RuntimeCore.Instance.GetSpecialUseColorForRadio();
		}

		internal int GetTaskDepth(long p0, int p1)
		{
			return RuntimeCore.Instance.GetTaskDepth(p0, p1);
		}

		internal char GetThousands()
		{
			return RuntimeCore.Instance.GetThousands();
		}

		internal char GetTime()
		{
			return RuntimeCore.Instance.GetTime();
		}

		internal int GetTooltipTimeout()
		{
			return RuntimeCore.Instance.GetTooltipTimeout();
		}

		internal int GetTriggeringTaskID(long p0, int p1)
		{
			return RuntimeCore.Instance.GetTriggeringTaskID(p0, p1);
		}

		internal bool GetWindowsXPThemes()
		{
			return RuntimeCore.Instance.GetWindowsXPThemes();
		}

		internal void HandleOSCommandMenuSelection(long p0, string p1, bool p2, int p3, bool p4)
		{
			RuntimeCore.Instance.HandleOSCommandMenuSelection(p0, p1, p2, p3, p4);
		}

		internal bool InitializeCore(string p0)
		{
			return RuntimeCore.Instance.InitializeCore(p0);
		}

		internal int InvokeUDP(double p0)
		{
			return RuntimeCore.Instance.InvokeUDP(p0);
		}

		internal bool IsBatchRunningInContext(long p0)
		{
			return RuntimeCore.Instance.IsBatchRunningInContext(p0);
		}

		internal bool IsEnabled(long p0, int p1)
		{
			return RuntimeCore.Instance.IsEnabled(p0, p1);
		}

		internal bool IsFieldNull(long p0, int p1, int p2)
		{
			return RuntimeCore.Instance.IsFieldNull(p0, p1, p2);
		}

		internal bool IsKeyAssociatedWithAction(int p0, int p1)
		{
			return RuntimeCore.Instance.IsKeyAssociatedWithAction(p0, p1);
		}

		internal bool IsTaskInExitingEditMode(long p0, int p1)
		{
			return RuntimeCore.Instance.IsTaskInExitingEditMode(p0, p1);
		}

		internal bool IsWaiting(long p0)
		{
			return RuntimeCore.Instance.IsWaiting(p0);
		}

		internal void PrintPreviewClose(IntPtr p0)
		{
			RuntimeCore.Instance.PrintPreviewClose(p0);
		}

		internal void PrintPreviewSetCursor(IntPtr p0)
		{
			RuntimeCore.Instance.PrintPreviewSetCursor(p0);
		}

		internal void PrintPreviewStart(long p0, IntPtr p1, int p2, bool p3, IntPtr p4)
		{
			RuntimeCore.Instance.PrintPreviewStart(p0, p1, p2, p3, p4);
		}

		internal void PrintPreviewUpdate(IntPtr p0)
		{
			RuntimeCore.Instance.PrintPreviewUpdate(p0);
		}

		internal void ProcessTimerEvent(long p0, int p1)
		{
			RuntimeCore.Instance.ProcessTimerEvent(p0, p1);
		}

		internal void RaiseContextSwitchEvents(double p0, double p1)
		{
			RuntimeCore.Instance.RaiseContextSwitchEvents(p0, p1);
		}

		internal void ResetDNFieldNullVal(long p0, int p1)
		{
			RuntimeCore.Instance.ResetDNFieldNullVal(p0, p1);
		}

		internal string SerializeTask(long p0, int p1)
		{
			return RuntimeCore.Instance.SerializeTask(p0, p1);
		}

		internal void SetItemVal(long p0, int p1, int p2)
		{
			RuntimeCore.Instance.SetItemVal(p0, p1, p2);
		}

		internal void SetModal(long p0, int p1, bool p2)
		{
			RuntimeCore.Instance.SetModal(p0, p1, p2);
		}

		internal int ShowPrintDialog(IntPtr p0)
		{
			return RuntimeCore.Instance.ShowPrintDialog(p0);
		}

		internal void SubformRefresh(long p0, int p1, int p2, bool p3)
		{
			RuntimeCore.Instance.SubformRefresh(p0, p1, p2, p3);
		}

		internal void TerminateCore()
		{
			RuntimeCore.Instance.TerminateCore();
		}

		internal string TranslateByMLS(long p0, string p1)
		{
			return RuntimeCore.Instance.TranslateByMLS(p0, p1);
		}

		internal string TranslateLogicalName(long p0, string p1)
		{
			return RuntimeCore.Instance.TranslateLogicalName(p0, p1);
		}

		internal void UpdateFieldValueAndStartRecompute(long p0, int p1, int p2, string p3, bool p4)
		{
			RuntimeCore.Instance.UpdateFieldValueAndStartRecompute(p0, p1, p2, p3, p4);
		}

		internal void WriteDebugToLog(long p0, string p1)
		{
			RuntimeCore.Instance.WriteDebugToLog(p0, p1);
		}

		internal void WriteErrorToLog(long p0, string p1)
		{
			RuntimeCore.Instance.WriteErrorToLog(p0, p1);
		}

		internal void WriteWarningToLog(long p0, string p1)
		{
			RuntimeCore.Instance.WriteWarningToLog(p0, p1);
		}

		#endregion
	}
}
