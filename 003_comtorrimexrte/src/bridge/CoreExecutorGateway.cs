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
		internal void DeAllocateUnmanagedMemoryForInt(IntPtr ptr)
		{
			Marshal.FreeHGlobal(ptr);
		}

		internal void DeAllocateUnmanagedMemoryForString(IntPtr ptr)
		{
			Marshal.FreeHGlobal(ptr);
		}

		internal void FreeUnmanagedIntPtr(IntPtr ptr)
		{
			if (ptr != IntPtr.Zero)
				Marshal.FreeHGlobal(ptr);
		}

		/// <summary>
		/// A new expression value of the type, with a data buffer of the size.
		/// </summary>
		internal IntPtr MemAllocForExpResult(long contextID, char attr, int sizeInBytes)
		{
			ManagedExpVal expVal = new ManagedExpVal { attr = (sbyte)attr, len = sizeInBytes, data = Marshal.AllocHGlobal(Math.Max(sizeInBytes, 1)) };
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
		internal void GetFieldValue(long contextID, int taskTag, int fldIdx, ref IntPtr valuePtr, ref bool isNull)
		{
			string value;
			RuntimeCore.Instance.GetFieldValue(contextID, taskTag, fldIdx, out value, out isNull);
			valuePtr = Marshal.StringToHGlobalUni(value ?? "");
		}

		internal IntPtr EvaluateExpression(long contextID, int taskTag, int expId, char resType, bool contentTypeUnicode, char resCellType)
		{
			return ToExpValPtr(resType, RuntimeCore.Instance.EvaluateExpression(contextID, taskTag, expId, resType));
		}

		internal IntPtr GetItemVal(long contextID, int itmIdx)
		{
			char attr;
			string value = RuntimeCore.Instance.GetItemVal(contextID, itmIdx, out attr);
			return ToExpValPtr(attr, value);
		}

		internal void GetDNControlEventsDetails(long contextID, int ditIdx, ref IntPtr dnObjectsCollectionKeyPointer, ref IntPtr allTasksDNEventsNamesPointer)
		{
			dnObjectsCollectionKeyPointer = Marshal.AllocHGlobal(sizeof(int));
			Marshal.WriteInt32(dnObjectsCollectionKeyPointer, 0);
			allTasksDNEventsNamesPointer = Marshal.StringToHGlobalAnsi("");
		}

		internal void ProcessDotNetEvent(long contextID, int taskTag, int ditIdx, string eventName, int senderDNObjectsCollectionKey, IntPtr parametersDNObjectsCollectionKeysPtr, int parametersDNObjectsCollectionKeysLength)
		{
			RuntimeCore.Instance.ProcessDotNetEvent(contextID, taskTag, ditIdx, eventName, senderDNObjectsCollectionKey, ToArray(parametersDNObjectsCollectionKeysPtr, parametersDNObjectsCollectionKeysLength));
		}

		/// <summary>
		/// The sample round trip of the bridge: the string comes back reversed and the int doubled.
		/// </summary>
		internal void ManagedToUnmanagedSampleMethod(string strValue, int intValue, double doubleValue, bool boolValue, IntPtr structsArrayPtr, int structsArrayLength, ref IntPtr strRef, ref IntPtr intRef, IntPtr intsArrayPtr, int intsArrayLength)
		{
			char[] chars = (strValue ?? "").ToCharArray();
			Array.Reverse(chars);
			strRef = Marshal.StringToHGlobalAnsi(new string(chars));
			intRef = Marshal.AllocHGlobal(sizeof(int));
			Marshal.WriteInt32(intRef, intValue * 2);
		}
		#endregion

		#region lists
		internal void ApplyTabOrderAfterTableReorder(long contextID, int taskTag, IntPtr tabOrderListPtr, int tabOrderListLength)
		{
			RuntimeCore.Instance.ApplyTabOrderAfterTableReorder(contextID, taskTag, ToArray(tabOrderListPtr, tabOrderListLength));
		}

		internal void UpdateTabOrderFromRuntimDesigner(long contextID, int taskTag, IntPtr isnListPtr, IntPtr tabIndexListPtr, int isnListLength)
		{
			RuntimeCore.Instance.UpdateTabOrderFromRuntimDesigner(contextID, taskTag, ToArray(isnListPtr, isnListLength), ToArray(tabIndexListPtr, isnListLength));
		}

		internal void UpdateHiddenControlsList(long contextID, int taskTag, IntPtr isnListPtr, int isnListLength)
		{
			RuntimeCore.Instance.UpdateHiddenControlsList(contextID, taskTag, ToArray(isnListPtr, isnListLength));
		}

		internal void HandleInternalEventMenuSelection(long contextID, int actionCode, IntPtr paramListPtr, int paramListLength, string destContext)
		{
			RuntimeCore.Instance.HandleInternalEventMenuSelection(contextID, actionCode, ToArray(paramListPtr, paramListLength), destContext);
		}

		internal void HandleUserEventMenuSelection(long contextID, int userEvtIdx, int userEvtCompIndex, int menuCtlIdx, IntPtr paramListPtr, int paramListLength, string destContext)
		{
			RuntimeCore.Instance.HandleUserEventMenuSelection(contextID, userEvtIdx, userEvtCompIndex, menuCtlIdx, ToArray(paramListPtr, paramListLength), destContext);
		}

		internal void HandleProgramMenuSelection(long contextID, int prgIdx, int compIdx, int menuCtlIdx, IntPtr prgArgsPtr, int prgArgsLength, int retCtxIdVee, int srcContext, bool callFromAccKey)
		{
			RuntimeCore.Instance.HandleProgramMenuSelection(contextID, prgIdx, compIdx, menuCtlIdx, ToArray(prgArgsPtr, prgArgsLength), retCtxIdVee, srcContext, callFromAccKey);
		}
		#endregion

		#region calls
		internal void HandleHelpInvokedOnMenu(long contextID, int taskTag, int help)
		{
			RuntimeCore.Instance.HandleHelpInvokedOnMenu(contextID, taskTag, help);
		}


		internal void AddAction(long contextID, int taskTag, int ditIdx, int actionCode, int val, int row, int keyCode, bool onWideWindow, bool allowParking, char raisedBy, bool isOnMultiMarking)
		{
			RuntimeCore.Instance.AddAction(contextID, taskTag, ditIdx, actionCode, val, row, keyCode, onWideWindow, allowParking, raisedBy, isOnMultiMarking);
		}

		internal void AddBrowserTextChangeEvent(int action, long contextID, int taskTag, int ditIdx, string text)
		{
			RuntimeCore.Instance.AddBrowserTextChangeEvent(action, contextID, taskTag, ditIdx, text);
		}

		internal void AddColumnClickEvent(long contextID, int taskTag, int ditIdx, int direction, int colDitIdx, string colHeader)
		{
			RuntimeCore.Instance.AddColumnClickEvent(contextID, taskTag, ditIdx, direction, colDitIdx, colHeader);
		}

		internal void AddColumnFilterEvent(long contextID, int taskTag, int ditIdx, string columnHeader, int index, int x, int y, int width, int height)
		{
			RuntimeCore.Instance.AddColumnFilterEvent(contextID, taskTag, ditIdx, columnHeader, index, x, y, width, height);
		}

		internal void AddKeyboardEvent(long contextID, int keyCode, int modifier, bool isActChar, ushort chr, string destContext, int im0, int im1, int im2, int im3, int im4, int im5, int im6, int im7)
		{
			RuntimeCore.Instance.AddKeyboardEvent(contextID, keyCode, modifier, isActChar, chr, destContext, im0, im1, im2, im3, im4, im5, im6, im7);
		}

		internal void AddTreeEvent(long contextID, int taskTag, int actionCode, int currNode, int nextNode)
		{
			RuntimeCore.Instance.AddTreeEvent(contextID, taskTag, actionCode, currNode, nextNode);
		}

		internal bool Authenticate(string userId, string password)
		{
			return RuntimeCore.Instance.Authenticate(userId, password);
		}

		internal bool CanReplaceDecimalSeparator()
		{
			return RuntimeCore.Instance.CanReplaceDecimalSeparator();
		}

		internal void CopyData(long contextID, IntPtr copyData)
		{
			RuntimeCore.Instance.CopyData(contextID, copyData);
		}

		internal IntPtr CreateGuiWindow(uint exStyle, string className, string windowName, uint style, int x, int y, int width, int height, IntPtr hwndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lParam)
		{
			return RuntimeCore.Instance.CreateGuiWindow(exStyle, className, windowName, style, x, y, width, height, hwndParent, hMenu, hInstance, lParam);
		}

		internal void CreateRichWindow(long contextID, IntPtr ctrlPtr, IntPtr prmPtr, uint style, uint dwExStyle)
		{
			RuntimeCore.Instance.CreateRichWindow(contextID, ctrlPtr, prmPtr, style, dwExStyle);
		}

		internal void DestroyGuiWindow(IntPtr hWndPtr)
		{
			RuntimeCore.Instance.DestroyGuiWindow(hWndPtr);
		}

		internal void EnablePaste(long contextID, bool enable)
		{
			RuntimeCore.Instance.EnablePaste(contextID, enable);
		}

		internal void EventsLoop()
		{
			RuntimeCore.Instance.EventsLoop();
		}

		internal bool GetAccessTest()
		{
			return RuntimeCore.Instance.GetAccessTest();
		}

		internal ulong GetActionCount(long contextID, int taskTag, int actToFind, char raisedBy)
		{
			return RuntimeCore.Instance.GetActionCount(contextID, taskTag, actToFind, raisedBy);
		}

		internal int GetAncestorTaskID(long contextID, int taskTag, int generation)
		{
			return RuntimeCore.Instance.GetAncestorTaskID(contextID, taskTag, generation);
		}

		internal bool GetBackgroundMode()
		{
			return RuntimeCore.Instance.GetBackgroundMode();
		}

		internal int GetCentury(int compIdx)
		{
			return RuntimeCore.Instance.GetCentury(compIdx);
		}

		internal int GetCodePage()
		{
			return RuntimeCore.Instance.GetCodePage();
		}

		internal string GetControlsPersistencyPath()
		{
			return RuntimeCore.Instance.GetControlsPersistencyPath();
		}

		internal int GetDNControlKey(long contextID, int ditIdx)
		{
			return RuntimeCore.Instance.GetDNControlKey(contextID, ditIdx);
		}

		internal int GetDVControlPosition(long contextID, int taskTag)
		{
			return RuntimeCore.Instance.GetDVControlPosition(contextID, taskTag);
		}

		internal string GetDataViewContent(long contextID, int generation, string taskVarList)
		{
			return RuntimeCore.Instance.GetDataViewContent(contextID, generation, taskVarList);
		}

		internal char GetDate()
		{
			return RuntimeCore.Instance.GetDate();
		}

		internal char GetDateMode(int compIdx)
		{
			return RuntimeCore.Instance.GetDateMode(compIdx);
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

		internal string GetDropUserFormats(long contextID)
		{
			return RuntimeCore.Instance.GetDropUserFormats(contextID);
		}

		internal string GetExtraGengo(int idx)
		{
			return RuntimeCore.Instance.GetExtraGengo(idx);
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

		internal int GetLocalMagicFlag(int flg, int defval)
		{
			return RuntimeCore.Instance.GetLocalMagicFlag(flg, defval);
		}

		internal string GetMessageString(int msgId)
		{
			return RuntimeCore.Instance.GetMessageString(msgId);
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

		internal int GetTaskDepth(long contextID, int taskID)
		{
			return RuntimeCore.Instance.GetTaskDepth(contextID, taskID);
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

		internal int GetTriggeringTaskID(long contextID, int taskID)
		{
			return RuntimeCore.Instance.GetTriggeringTaskID(contextID, taskID);
		}

		internal bool GetWindowsXPThemes()
		{
			return RuntimeCore.Instance.GetWindowsXPThemes();
		}

		internal void HandleOSCommandMenuSelection(long contextID, string osCommand, bool wait, int show, bool isFromAccKey)
		{
			RuntimeCore.Instance.HandleOSCommandMenuSelection(contextID, osCommand, wait, show, isFromAccKey);
		}

		internal bool InitializeCore(string commandLine)
		{
			return RuntimeCore.Instance.InitializeCore(commandLine);
		}

		internal int InvokeUDP(double contextId)
		{
			return RuntimeCore.Instance.InvokeUDP(contextId);
		}

		internal bool IsBatchRunningInContext(long contextID)
		{
			return RuntimeCore.Instance.IsBatchRunningInContext(contextID);
		}

		internal bool IsEnabled(long contextID, int actionCode)
		{
			return RuntimeCore.Instance.IsEnabled(contextID, actionCode);
		}

		internal bool IsFieldNull(long contextID, int fldIdx, int taskTag)
		{
			return RuntimeCore.Instance.IsFieldNull(contextID, fldIdx, taskTag);
		}

		internal bool IsKeyAssociatedWithAction(int actionCode, int keyCode)
		{
			return RuntimeCore.Instance.IsKeyAssociatedWithAction(actionCode, keyCode);
		}

		internal bool IsTaskInExitingEditMode(long contextID, int taskID)
		{
			return RuntimeCore.Instance.IsTaskInExitingEditMode(contextID, taskID);
		}

		internal bool IsWaiting(long contextID)
		{
			return RuntimeCore.Instance.IsWaiting(contextID);
		}

		internal void PrintPreviewClose(IntPtr printPreviewDataPtr)
		{
			RuntimeCore.Instance.PrintPreviewClose(printPreviewDataPtr);
		}

		internal void PrintPreviewSetCursor(IntPtr printPreviewDataPtr)
		{
			RuntimeCore.Instance.PrintPreviewSetCursor(printPreviewDataPtr);
		}

		internal void PrintPreviewStart(long contextID, IntPtr ioPtr, int copies, bool enablePDlg, IntPtr hWnd)
		{
			RuntimeCore.Instance.PrintPreviewStart(contextID, ioPtr, copies, enablePDlg, hWnd);
		}

		internal void PrintPreviewUpdate(IntPtr prnPrevData)
		{
			RuntimeCore.Instance.PrintPreviewUpdate(prnPrevData);
		}

		internal void ProcessTimerEvent(long contextID, int timerHdl)
		{
			RuntimeCore.Instance.ProcessTimerEvent(contextID, timerHdl);
		}

		internal void RaiseContextSwitchEvents(double gotFocusCtxID, double lostFocusCtxID)
		{
			RuntimeCore.Instance.RaiseContextSwitchEvents(gotFocusCtxID, lostFocusCtxID);
		}

		internal void ResetDNFieldNullVal(long contextID, int ditIdx)
		{
			RuntimeCore.Instance.ResetDNFieldNullVal(contextID, ditIdx);
		}

		internal string SerializeTask(long contextID, int taskID)
		{
			return RuntimeCore.Instance.SerializeTask(contextID, taskID);
		}

		internal void SetItemVal(long contextID, int itmIdx, int dnMemberInfoCollectionKey)
		{
			RuntimeCore.Instance.SetItemVal(contextID, itmIdx, dnMemberInfoCollectionKey);
		}

		internal void SetModal(long contextID, int taskTag, bool on)
		{
			RuntimeCore.Instance.SetModal(contextID, taskTag, on);
		}

		internal int ShowPrintDialog(IntPtr gpd)
		{
			return RuntimeCore.Instance.ShowPrintDialog(gpd);
		}

		internal void SubformRefresh(long contextID, int taskTag, int ditIdx, bool isHidden)
		{
			RuntimeCore.Instance.SubformRefresh(contextID, taskTag, ditIdx, isHidden);
		}

		internal void TerminateCore()
		{
			RuntimeCore.Instance.TerminateCore();
		}

		internal string TranslateByMLS(long contextID, string mlsString)
		{
			return RuntimeCore.Instance.TranslateByMLS(contextID, mlsString);
		}

		internal string TranslateLogicalName(long contextID, string logicalName)
		{
			return RuntimeCore.Instance.TranslateLogicalName(contextID, logicalName);
		}

		internal void UpdateFieldValueAndStartRecompute(long contextID, int taskTag, int fldIdx, string value, bool isNull)
		{
			RuntimeCore.Instance.UpdateFieldValueAndStartRecompute(contextID, taskTag, fldIdx, value, isNull);
		}

		internal void WriteDebugToLog(long contextID, string msg)
		{
			RuntimeCore.Instance.WriteDebugToLog(contextID, msg);
		}

		internal void WriteErrorToLog(long contextID, string msg)
		{
			RuntimeCore.Instance.WriteErrorToLog(contextID, msg);
		}

		internal void WriteWarningToLog(long contextID, string msg)
		{
			RuntimeCore.Instance.WriteWarningToLog(contextID, msg);
		}

		#endregion
	}
}
