// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: the events the GUI layer raises and the runtime handles.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.gui.low;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util;

namespace com.torrimex.unipaas
{
	/// <summary>
	/// Static events between the GUI layer and the runtime. Each XEvent has its XDelegate; the
	/// Onxxx helpers raise them and return a neutral value when nothing is subscribed.
	/// </summary>
	public static class Events
	{
		public delegate void FocusDelegate(GuiMgControl guiMgCtrl, int line, bool isProduceClick, bool onMultiMark);
		public static event FocusDelegate FocusEvent;
		public delegate void BrowserStatusTxtChangeDelegate(GuiMgControl guiMgCtrl, String text);
		public static event BrowserStatusTxtChangeDelegate BrowserStatusTxtChangeEvent;
		public delegate void BrowserExternalDelegate(GuiMgControl guiMgCtrl, String text);
		public static event BrowserExternalDelegate BrowserExternalEvent;
		public delegate void DisposeDelegate(GuiMgForm form);
		public static event DisposeDelegate DisposeEvent;
		public delegate void EnableCutCopyDelegate(GuiMgControl ctrl, bool enable);
		public static event EnableCutCopyDelegate EnableCutCopyEvent;
		public delegate void SelectionDelegate(String val, GuiMgControl guiMgCtrl, int line, bool produceClick);
		public static event SelectionDelegate SelectionEvent;
		public delegate void TimerDelegate(MgTimer mgTimer);
		public static event TimerDelegate TimerEvent;
		public delegate bool ScrollTableDelegate(Object guiMgObject, int line, int rowsToScroll, bool isPageScroll, bool isTableScroll, bool isRaisedByMouseWheel, bool isRaisedByCtxMenu);
		public static event ScrollTableDelegate ScrollTableEvent;
		public delegate void TableResizeDelegate(GuiMgControl ctrl, int newRowsInPage);
		public static event TableResizeDelegate TableResizeEvent;
		public delegate void TableReorderDelegate(GuiMgControl guiMgCtrl, List<GuiMgControl> guiTabOrderList);
		public static event TableReorderDelegate TableReorderEvent;
		public delegate void NonParkableLastParkedCtrlDelegate(GuiMgControl ctrl);
		public static event NonParkableLastParkedCtrlDelegate NonParkableLastParkedCtrlEvent;
		public delegate object GetResourceObjectDelegate(string resourceName);
		public static event GetResourceObjectDelegate GetResourceObjectEvent;
		public delegate ITask GetMainProgramDelegate(long contextID, int ctlIdx);
		public static event GetMainProgramDelegate GetMainProgramEvent;
		public delegate void DotNetDelegate(Object sender, GuiMgControl mgControl, string eventName, Object[] parameters);
		public static event DotNetDelegate DotNetEvent;
		public delegate void DVControlRowChangedDelegate(object dataTable, int rowIdx, int posIsn);
		public static event DVControlRowChangedDelegate DVControlRowChangedEvent;
		public delegate void DVControlColumnValueChangedDelegate(object dataTable, int columnId, int dnKey);
		public static event DVControlColumnValueChangedDelegate DVControlColumnValueChangedEvent;
		public delegate void MenuProgramSelectionDelegate(long contextID, MenuEntryProgram menuEntryProgram, GuiMgForm activeForm, bool activatedFromMdiFrame);
		public static event MenuProgramSelectionDelegate MenuProgramSelectionEvent;
		public delegate void MenuEventSelectionDelegate(long contextID, MenuEntryEvent menuEntryEvent, GuiMgForm activeForm, int ctlIdx);
		public static event MenuEventSelectionDelegate MenuEventSelectionEvent;
		public delegate void MenuOSCommandSelectionDelegate(long contextID, MenuEntryOSCommand osCommandMenuEntry, GuiMgForm activeForm);
		public static event MenuOSCommandSelectionDelegate MenuOSCommandSelectionEvent;
		public delegate void MenuWindowSelectionDelegate(MenuEntryWindowMenu menuEntry);
		public static event MenuWindowSelectionDelegate MenuWindowSelectionEvent;
		public delegate bool IsBatchRunningInContextDelegate(long contextID);
		public static event IsBatchRunningInContextDelegate IsBatchRunningInContextEvent;
		public delegate bool BeforeContextMenuDelegate(GuiMgControl guiMgControl, int line, bool onMultiMark);
		public static event BeforeContextMenuDelegate BeforeContextMenuEvent;
		public delegate void OnOpenContextMenuDelegate(GuiMgControl guiMgControl, GuiMgForm guiMgForm, int left, int top, int line);
		public static event OnOpenContextMenuDelegate OnOpenContextMenuEvent;
		public delegate bool IsFormLockAllowedDelegate();
		public static event IsFormLockAllowedDelegate IsFormLockAllowedEvent;
		public delegate void WriteExceptionToLogDelegate(String message);
		public static event WriteExceptionToLogDelegate WriteExceptionToLogEvent;
		public delegate void WriteErrorToLogDelegate(String message);
		public static event WriteErrorToLogDelegate WriteErrorToLogEvent;
		public delegate void WriteWarningToLogDelegate(String message);
		public static event WriteWarningToLogDelegate WriteWarningToLogEvent;
		public delegate bool ShouldLogDelegate(Logger.LogLevels logLevel);
		public static event ShouldLogDelegate ShouldLogEvent;
		public delegate void WriteDevToLogDelegate(String message);
		public static event WriteDevToLogDelegate WriteDevToLogEvent;
		public delegate void WriteGuiToLogDelegate(String message);
		public static event WriteGuiToLogDelegate WriteGuiToLogEvent;
		public delegate String GetMessageStringDelegate(String messageID);
		public static event GetMessageStringDelegate GetMessageStringEvent;
		public delegate String TranslateLogicalNameDelegate(String logicalName);
		public static event TranslateLogicalNameDelegate TranslateLogicalNameEvent;
		public delegate String TranslateDelegate(String fromString);
		public static event TranslateDelegate TranslateEvent;
		public delegate void WideDelegate(GuiMgControl guiMgCtrl);
		public static event WideDelegate WideEvent;
		public delegate void CollapseDelegate(GuiMgControl guiMgCtrl, int line);
		public static event CollapseDelegate CollapseEvent;
		public delegate void ExpandDelegate(GuiMgControl guiMgCtrl, int line);
		public static event ExpandDelegate ExpandEvent;
		public delegate void EditNodeDelegate(GuiMgControl guiMgCtrl, int line);
		public static event EditNodeDelegate EditNodeEvent;
		public delegate void EditNodeExitDelegate(GuiMgControl guiMgCtrl, int line);
		public static event EditNodeExitDelegate EditNodeExitEvent;
		public delegate void TreeNodeSelectChangeDelegate(GuiMgControl guiMgCtrl, int currNode, int nextNode);
		public static event TreeNodeSelectChangeDelegate TreeNodeSelectChangeEvent;
		public delegate bool TreeHandleKeyDownDelegate(Keys keyCode);
		public static event TreeHandleKeyDownDelegate TreeHandleKeyDownEvent;
		public delegate void PrintPreviewSetCursorDelegate(IntPtr prnPrevData);
		public static event PrintPreviewSetCursorDelegate PrintPreviewSetCursorEvent;
		public delegate void PrintPreviewStartDelegate(long contextID, IntPtr ioPtr, int copies, bool enablePDlg, IntPtr hWnd);
		public static event PrintPreviewStartDelegate PrintPreviewStartEvent;
		public delegate void PrintPreviewUpdateDelegate(IntPtr prnPrevData);
		public static event PrintPreviewUpdateDelegate PrintPreviewUpdateEvent;
		public delegate void CreateRichWindowDelegate(long contextID, IntPtr ctrlPtr, IntPtr prmPtr, uint style, uint dwExStyle);
		public static event CreateRichWindowDelegate CreateRichWindowEvent;
		public delegate IntPtr CreateGuiWindowDelegate(uint exStyle, string className, string windowName, uint style, int x, int y, int width, int height, IntPtr hwndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lParam);
		public static event CreateGuiWindowDelegate CreateGuiWindowEvent;
		public delegate void DestroyGuiWindowDelegate(IntPtr hWndPtr);
		public static event DestroyGuiWindowDelegate DestroyGuiWindowEvent;
		public delegate int ShowPrintDialogDelegate(IntPtr gpd);
		public static event ShowPrintDialogDelegate ShowPrintDialogEvent;
		public delegate void PrintPreviewCloseDelegate(IntPtr printPreviewData);
		public static event PrintPreviewCloseDelegate PrintPreviewCloseEvent;
		public delegate String GetDataViewContentDelegate(TaskBase task, int generation, String taskVarList, DataViewOutputType outputType, int destinationDataSourceNumber, String listIndexesOfDestinationSelectedFields);
		public static event GetDataViewContentDelegate GetDataViewContentEvent;
		public delegate int InvokeUDPDelegate(double contextId);
		public static event InvokeUDPDelegate InvokeUDPEvent;
		public delegate bool ShouldBlockMouseEventsDelegate(GuiMgControl guiMgCtrl);
		public static event ShouldBlockMouseEventsDelegate ShouldBlockMouseEventsEvent;
		public delegate RuntimeContextBase GetRuntimeContextDelegate(long contextID);
		public static event GetRuntimeContextDelegate GetRuntimeContextEvent;
		public delegate long GetContextIDDelegate(GuiMgForm guiMgForm);
		public static event GetContextIDDelegate GetContextIDEvent;
		public delegate void SaveLastClickedCtrlDelegate(GuiMgControl guiMgControl, String ctrlName);
		public static event SaveLastClickedCtrlDelegate SaveLastClickedCtrlEvent;
		public delegate void SaveLastClickInfoDelegate(GuiMgForm guiMgForm, String controlName, int X, int Y, int offsetX, int offsetY, bool LastClickCoordinatesAreInPixels);
		public static event SaveLastClickInfoDelegate SaveLastClickInfoEvent;
		public delegate void DNControlValueChangedDelegate(GuiMgControl guiMgCtrl, int line);
		public static event DNControlValueChangedDelegate DNControlValueChangedEvent;
		public delegate void ShowFormDelegate(GuiMgForm guiMgForm);
		public static event ShowFormDelegate ShowFormEvent;
		public delegate void OnFormActivateDelegate(GuiMgForm guiMgForm);
		public static event OnFormActivateDelegate OnFormActivateEvent;
		public delegate void OnZoomDelegate(GuiMgForm guiMgForm, int zoomPercent);
		public static event OnZoomDelegate OnZoomEvent;
		public delegate void OnNCActivateDelegate(GuiMgForm guiMgForm);
		public static event OnNCActivateDelegate OnNCActivateEvent;
		public delegate void SetModalDelegate(MgFormBase mgForm, bool on);
		public static event SetModalDelegate SetModalEvent;
		public delegate void InitWindowListMenuItemsDelegate(GuiMgForm guiMgForm, object menuObject, MenuStyle menuStyle);
		public static event InitWindowListMenuItemsDelegate InitWindowListMenuItemsEvent;
		public delegate void HandleKeyUpMessageDelegate(GuiMgForm guiMgForm, int keyCode);
		public static event HandleKeyUpMessageDelegate HandleKeyUpMessageEvent;
		public delegate bool OnIsLogonRTLDelegate();
		public static event OnIsLogonRTLDelegate OnIsLogonRTLEvent;
		public delegate bool OnIsSpecialEngLogonDelegate();
		public static event OnIsSpecialEngLogonDelegate OnIsSpecialEngLogonEvent;
		public delegate bool OnIsSpecialIgnoreButtonFormatDelegate();
		public static event OnIsSpecialIgnoreButtonFormatDelegate OnIsSpecialIgnoreButtonFormatEvent;
		public delegate void CopyDataDelegate(GuiMgForm guiMgForm, System.IntPtr copyData);
		public static event CopyDataDelegate CopyDataEvent;
		public delegate void HelpInVokedOnMenuDelegate(GuiMenuEntry menuEntry, GuiMgForm activeForm);
		public static event HelpInVokedOnMenuDelegate HelpInVokedOnMenuEvent;
		public delegate void HelpCloseDelegate(GuiMgForm activeForm);
		public static event HelpCloseDelegate HelpCloseEvent;
		public delegate void CutDelegate(GuiMgControl guiMgCtrl);
		public static event CutDelegate CutEvent;
		public delegate void CopyDelegate(GuiMgControl guiMgCtrl);
		public static event CopyDelegate CopyEvent;
		public delegate void PasteDelegate(GuiMgControl guiMgCtrl);
		public static event PasteDelegate PasteEvent;
		public delegate void ClearDelegate(GuiMgControl guiMgCtrl);
		public static event ClearDelegate ClearEvent;
		public delegate void UndoDelegate(GuiMgControl guiMgCtrl);
		public static event UndoDelegate UndoEvent;
		public delegate bool ShouldAddEnterAsKeyDelegate();
		public static event ShouldAddEnterAsKeyDelegate ShouldAddEnterAsKeyEvent;
		public delegate bool CanTreeClickBeSkippedOnMouseDownDelegate();
		public static event CanTreeClickBeSkippedOnMouseDownDelegate CanTreeClickBeSkippedOnMouseDownEvent;
		public delegate bool ShouldBlockUIDelegate();
		public static event ShouldBlockUIDelegate ShouldBlockUIEvent;
		public delegate long GetEventTimeDelegate();
		public static event GetEventTimeDelegate GetEventTimeEvent;
		public delegate bool ControlFontOrientationSupportCheckDelegate();
		public static event ControlFontOrientationSupportCheckDelegate ControlFontOrientationSupportCheckEvent;
		public delegate void AllowFormsLockSetDelegate(bool val);
		public static event AllowFormsLockSetDelegate AllowFormsLockSetEvent;
		public delegate bool AllowFormsLockGetDelegate();
		public static event AllowFormsLockGetDelegate AllowFormsLockGetEvent;

		public delegate bool KeyDownDelegate(GuiMgForm guiMgForm, GuiMgControl guiMgCtrl, Modifiers modifier, int keyCode, int start, int end, string text, ImeParam im, bool isActChar, string suggestedValue, bool comboIsDropDown, bool handled);
		public static event KeyDownDelegate KeyDownEvent;
		public delegate bool FormCloseDelegate(GuiMgForm guiMgForm);
		public static event FormCloseDelegate FormCloseEvent;

		internal static bool OnKeyDown(GuiMgForm form, GuiMgControl ctrl, Modifiers modifier, int keyCode, string text, bool isActChar)
		{
			return KeyDownEvent != null && KeyDownEvent(form, ctrl, modifier, keyCode, 0, 0, text, null, isActChar, null, false, false);
		}

		internal static bool OnFormClose(GuiMgForm form)
		{
			return FormCloseEvent == null || FormCloseEvent(form);
		}

		internal static void OnFormActivate(GuiMgForm form)
		{
			if (OnFormActivateEvent != null)
				OnFormActivateEvent(form);
		}

		internal static void OnNCActivate(GuiMgForm form)
		{
			if (OnNCActivateEvent != null)
				OnNCActivateEvent(form);
		}

		internal static RuntimeContextBase GetRuntimeContext(long contextID)
		{
			return GetRuntimeContextEvent != null ? GetRuntimeContextEvent(contextID) : null;
		}

		internal static ITask GetMainProgram(long contextID, int ctlIdx)
		{
			return GetMainProgramEvent != null ? GetMainProgramEvent(contextID, ctlIdx) : null;
		}

		internal static void OnTimer(MgTimer timer)
		{
			if (TimerEvent != null)
				TimerEvent(timer);
		}

		internal static bool OnBeforeContextMenu(GuiMgControl ctrl, int line, bool onMultiMark)
		{
			return BeforeContextMenuEvent != null && BeforeContextMenuEvent(ctrl, line, onMultiMark);
		}

		internal static void OnOpenContextMenu(GuiMgControl ctrl, GuiMgForm form, int left, int top, int line)
		{
			if (OnOpenContextMenuEvent != null)
				OnOpenContextMenuEvent(ctrl, form, left, top, line);
		}

		/// <summary>
		/// A click on an entry of a form's menu: the selection event of the entry's kind.
		/// </summary>
		internal static void OnMenuSelection(MenuEntry entry, MgFormBase form)
		{
			long contextID = GetContextID(form);
			if (entry is MenuEntryWindowMenu && MenuWindowSelectionEvent != null)
				MenuWindowSelectionEvent((MenuEntryWindowMenu)entry);
			else if (entry is MenuEntryProgram && MenuProgramSelectionEvent != null)
				MenuProgramSelectionEvent(contextID, (MenuEntryProgram)entry, form, form.IsMDIFrame);
			else if (entry is MenuEntryEvent && MenuEventSelectionEvent != null)
				MenuEventSelectionEvent(contextID, (MenuEntryEvent)entry, form, entry.getParentMgMenu().CtlIdx);
			else if (entry is MenuEntryOSCommand && MenuOSCommandSelectionEvent != null)
				MenuOSCommandSelectionEvent(contextID, (MenuEntryOSCommand)entry, form);
		}

		internal static bool OnScrollTable(object guiMgObject, int line, int rowsToScroll, bool isPageScroll, bool isTableScroll, bool isRaisedByMouseWheel, bool isRaisedByCtxMenu)
		{
			return ScrollTableEvent != null && ScrollTableEvent(guiMgObject, line, rowsToScroll, isPageScroll, isTableScroll, isRaisedByMouseWheel, isRaisedByCtxMenu);
		}

		internal static void OnTableResize(GuiMgControl ctrl, int newRowsInPage)
		{
			if (TableResizeEvent != null)
				TableResizeEvent(ctrl, newRowsInPage);
		}

		internal static void OnSaveLastClickInfo(GuiMgForm form, string controlName, int x, int y, int offsetX, int offsetY)
		{
			if (SaveLastClickInfoEvent != null)
				SaveLastClickInfoEvent(form, controlName, x, y, offsetX, offsetY, true);
		}

		internal static void OnExpand(GuiMgControl ctrl, int line)
		{
			if (ExpandEvent != null)
				ExpandEvent(ctrl, line);
		}

		internal static void OnCollapse(GuiMgControl ctrl, int line)
		{
			if (CollapseEvent != null)
				CollapseEvent(ctrl, line);
		}

		internal static void OnTreeNodeSelectChange(GuiMgControl ctrl, int currNode, int nextNode)
		{
			if (TreeNodeSelectChangeEvent != null)
				TreeNodeSelectChangeEvent(ctrl, currNode, nextNode);
		}

		internal static void OnCut(GuiMgControl ctrl)
		{
			if (CutEvent != null)
				CutEvent(ctrl);
		}

		internal static void OnCopy(GuiMgControl ctrl)
		{
			if (CopyEvent != null)
				CopyEvent(ctrl);
		}

		internal static void OnPaste(GuiMgControl ctrl)
		{
			if (PasteEvent != null)
				PasteEvent(ctrl);
		}

		internal static void OnFocus(GuiMgControl ctrl, int line, bool isProduceClick)
		{
			if (FocusEvent != null)
				FocusEvent(ctrl, line, isProduceClick, false);
		}

		internal static void OnSelection(string val, GuiMgControl ctrl, int line, bool produceClick)
		{
			if (SelectionEvent != null)
				SelectionEvent(val, ctrl, line, produceClick);
		}

		internal static void WriteExceptionToLog(string msg)
		{
			if (WriteExceptionToLogEvent != null)
				WriteExceptionToLogEvent(msg);
		}

		internal static void WriteExceptionToLog(Exception ex)
		{
			WriteExceptionToLog(ex.Message);
		}

		internal static string Translate(string s)
		{
			return TranslateEvent != null ? TranslateEvent(s) : s;
		}

		internal static int OnInvokeUDP(double contextID)
		{
			return InvokeUDPEvent != null ? InvokeUDPEvent(contextID) : 0;
		}

		internal static string GetDataViewContent(TaskBase task, int generation, string taskVarList, DataViewOutputType outputType)
		{
			return GetDataViewContentEvent != null ? GetDataViewContentEvent(task, generation, taskVarList, outputType, 0, string.Empty) : null;
		}

		internal static long GetEventTime()
		{
			return GetEventTimeEvent != null ? GetEventTimeEvent() : 0;
		}

		internal static void OnUndo(GuiMgControl ctrl)
		{
			if (UndoEvent != null)
				UndoEvent(ctrl);
		}

		internal static void OnClear(GuiMgControl ctrl)
		{
			if (ClearEvent != null)
				ClearEvent(ctrl);
		}

		internal static void OnWide(GuiMgControl ctrl)
		{
			if (WideEvent != null)
				WideEvent(ctrl);
		}

		internal static void OnHandleKeyUpMessage(GuiMgForm form, int keyCode)
		{
			if (HandleKeyUpMessageEvent != null)
				HandleKeyUpMessageEvent(form, keyCode);
		}

		internal static void OnEditNode(GuiMgControl ctrl, int line)
		{
			if (EditNodeEvent != null)
				EditNodeEvent(ctrl, line);
		}

		internal static void OnEditNodeExit(GuiMgControl ctrl, int line)
		{
			if (EditNodeExitEvent != null)
				EditNodeExitEvent(ctrl, line);
		}

		internal static bool OnTreeHandleKeyDown(Keys keyCode)
		{
			return TreeHandleKeyDownEvent == null || TreeHandleKeyDownEvent(keyCode);
		}

		internal static void OnEnableCutCopy(GuiMgControl ctrl, bool enable)
		{
			if (EnableCutCopyEvent != null)
				EnableCutCopyEvent(ctrl, enable);
		}

		internal static void OnNonParkableLastParkedCtrl(GuiMgControl ctrl)
		{
			if (NonParkableLastParkedCtrlEvent != null)
				NonParkableLastParkedCtrlEvent(ctrl);
		}

		internal static void OnShowForm(GuiMgForm form)
		{
			if (ShowFormEvent != null)
				ShowFormEvent(form);
		}

		internal static void OnSetModal(MgFormBase form, bool on)
		{
			if (SetModalEvent != null)
				SetModalEvent(form, on);
		}

		internal static void OnZoom(GuiMgForm form, int zoomPercent)
		{
			if (OnZoomEvent != null)
				OnZoomEvent(form, zoomPercent);
		}

		internal static void OnTableReorder(GuiMgControl ctrl, List<GuiMgControl> tabOrderList)
		{
			if (TableReorderEvent != null)
				TableReorderEvent(ctrl, tabOrderList);
		}

		internal static void OnInitWindowListMenuItems(GuiMgForm form, object menuObject, MenuStyle menuStyle)
		{
			if (InitWindowListMenuItemsEvent != null)
				InitWindowListMenuItemsEvent(form, menuObject, menuStyle);
		}

		internal static void OnHelpInVokedOnMenu(GuiMenuEntry entry, GuiMgForm form)
		{
			if (HelpInVokedOnMenuEvent != null)
				HelpInVokedOnMenuEvent(entry, form);
		}

		internal static void OnHelpClose(GuiMgForm form)
		{
			if (HelpCloseEvent != null)
				HelpCloseEvent(form);
		}

		internal static void OnDVControlRowChanged(object dataTable, int rowIdx, int posIsn)
		{
			if (DVControlRowChangedEvent != null)
				DVControlRowChangedEvent(dataTable, rowIdx, posIsn);
		}

		internal static void OnDVControlColumnValueChanged(object dataTable, int columnId, int dnKey)
		{
			if (DVControlColumnValueChangedEvent != null)
				DVControlColumnValueChangedEvent(dataTable, columnId, dnKey);
		}

		internal static void OnDotNet(object sender, GuiMgControl ctrl, string eventName, object[] parameters)
		{
			if (DotNetEvent != null)
				DotNetEvent(sender, ctrl, eventName, parameters);
		}

		internal static void OnDNControlValueChanged(GuiMgControl ctrl, int line)
		{
			if (DNControlValueChangedEvent != null)
				DNControlValueChangedEvent(ctrl, line);
		}

		internal static void OnBrowserStatusTxtChange(GuiMgControl ctrl, string text)
		{
			if (BrowserStatusTxtChangeEvent != null)
				BrowserStatusTxtChangeEvent(ctrl, text);
		}

		internal static void OnBrowserExternal(GuiMgControl ctrl, string text)
		{
			if (BrowserExternalEvent != null)
				BrowserExternalEvent(ctrl, text);
		}

		internal static void OnSaveLastClickedCtrl(GuiMgControl ctrl, string ctrlName)
		{
			if (SaveLastClickedCtrlEvent != null)
				SaveLastClickedCtrlEvent(ctrl, ctrlName);
		}

		#region the framework's questions to the engine
		internal static bool ShouldBlockUI() { return ShouldBlockUIEvent != null && ShouldBlockUIEvent(); }
		internal static bool ShouldBlockMouseEvents(GuiMgControl ctrl) { return ShouldBlockMouseEventsEvent != null && ShouldBlockMouseEventsEvent(ctrl); }
		internal static bool CanTreeClickBeSkippedOnMouseDown() { return CanTreeClickBeSkippedOnMouseDownEvent != null && CanTreeClickBeSkippedOnMouseDownEvent(); }
		internal static bool ShouldAddEnterAsKey() { return ShouldAddEnterAsKeyEvent == null || ShouldAddEnterAsKeyEvent(); }
		internal static bool IsSpecialIgnoreButtonFormat() { return OnIsSpecialIgnoreButtonFormatEvent != null && OnIsSpecialIgnoreButtonFormatEvent(); }
		internal static bool IsLogonRTL() { return OnIsLogonRTLEvent != null && OnIsLogonRTLEvent(); }
		internal static bool IsSpecialEngLogon() { return OnIsSpecialEngLogonEvent != null && OnIsSpecialEngLogonEvent(); }
		internal static string TranslateLogicalName(string s) { return TranslateLogicalNameEvent != null ? TranslateLogicalNameEvent(s) : s; }
		internal static string GetMessageString(string messageID) { return GetMessageStringEvent != null ? GetMessageStringEvent(messageID) : messageID; }
		internal static object GetResourceObject(string resourceName) { return GetResourceObjectEvent != null ? GetResourceObjectEvent(resourceName) : null; }
		internal static bool ShouldLog(Logger.LogLevels logLevel) { return ShouldLogEvent != null && ShouldLogEvent(logLevel); }
		internal static bool IsFormLockAllowed() { return IsFormLockAllowedEvent == null || IsFormLockAllowedEvent(); }
		internal static bool AllowFormsLockGet() { return AllowFormsLockGetEvent == null || AllowFormsLockGetEvent(); }
		internal static long GetContextID(GuiMgForm form) { return GetContextIDEvent != null ? GetContextIDEvent(form) : ((MgFormBase)form).getTask().ContextID; }
		internal static bool IsBatchRunningInContext(long contextID) { return IsBatchRunningInContextEvent != null && IsBatchRunningInContextEvent(contextID); }
		internal static bool ControlFontOrientationSupportCheck() { return ControlFontOrientationSupportCheckEvent != null && ControlFontOrientationSupportCheckEvent(); }

		internal static void AllowFormsLockSet(bool val)
		{
			if (AllowFormsLockSetEvent != null)
				AllowFormsLockSetEvent(val);
		}

		/// <summary>
		/// The framework's own log lines: an error, a warning, a developer's or a GUI line, each
		/// written when the engine logs its level.
		/// </summary>
		internal static void WriteToLog(Logger.LogLevels logLevel, string msg)
		{
			if (!ShouldLog(logLevel))
				return;
			if (logLevel <= Logger.LogLevels.Error && WriteErrorToLogEvent != null)
				WriteErrorToLogEvent(msg);
			else if (logLevel == Logger.LogLevels.Warning && WriteWarningToLogEvent != null)
				WriteWarningToLogEvent(msg);
			else if (logLevel == Logger.LogLevels.Info && WriteGuiToLogEvent != null)
				WriteGuiToLogEvent(msg);
			else if (logLevel == Logger.LogLevels.Debug && WriteDevToLogEvent != null)
				WriteDevToLogEvent(msg);
		}
		#endregion
	}
}
