/*
 * Forwards runtime requests from the managed GUI layer to a native core through one
 * CoreExecutorGateway instance, which the constructor creates and every core-bound method uses.
 * Most methods pass their arguments straight through. The rest adapt them on the way in: they
 * parse task tags from strings, add one to control indexes, translate modifier and raised-by enums
 * into the gateway's codes, and copy int arrays into unmanaged buffers that are released after the
 * gateway returns. Results that come back as unmanaged pointers are read into managed strings or
 * ints and then released through the gateway's matching deallocators. Action-posting methods look
 * the task up in RTEmanager.TasksManager so that nothing is queued for a task that is closing, and
 * the keyboard and waiting methods share the lastContextID field.
 */
using System;
using com.torrimex.rte.data;
using com.torrimex.rte.misc;
using com.torrimex.rte.tasks;
using com.torrimex.rte.util;
using com.torrimex.unipaas.management.data;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.util;
using Task = com.torrimex.rte.tasks.Task;
using com.torrimex.unipaas;
using com.torrimex.unipaas.gui;
using SharedTypes_Managed;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using com.torrimex.unipaas.management.env;
using Manager = com.torrimex.unipaas.Manager;

namespace com.torrimex.rte {	
	class CoreExecutor {
		/// <summary>
		/// Created once in the constructor and never replaced; every call that reaches the native
		/// core goes through this instance.
		/// </summary>
		readonly CoreExecutorGateway _coreExecutorGateway;

		/// <summary>
		/// Context last recorded by AddKeyboardEvent or IsWaiting. It stays -1 until either one
		/// sets it, and IsWaiting falls back to this stored value when the foreground context
		/// cannot be used.
		/// </summary>
		long lastContextID = -1;

		internal CoreExecutor() {
			_coreExecutorGateway = new CoreExecutorGateway();
		}

		internal bool InitializeCore(string strCommand) {
			return _coreExecutorGateway.InitializeCore(strCommand);
		}

		internal void TerminateCore() {
			_coreExecutorGateway.TerminateCore();
		}
		
		internal void EventsLoop() {
			_coreExecutorGateway.EventsLoop();
		}

		internal bool Authenticate(String userId, String password) {
			return _coreExecutorGateway.Authenticate(userId, password);
		}

		internal IntPtr EvaluateExpression(long contextID, int taskTag, int expId, char resType, bool contentTypeUnicode, char resCellType) {
			return _coreExecutorGateway.EvaluateExpression(contextID, taskTag, expId, resType, contentTypeUnicode, resCellType);
		}

		internal void MemAllocForExpResult(long contextID, ref ManagedExpVal managedResVal, int sizeInBytes) {
			// The attr field is converted to a char and passed as the result type to allocate for.
			// The returned pointer is unmarshalled into a new ManagedExpVal that replaces the
			// caller's struct through the ref parameter, so any other values the caller had set in
			// it are overwritten.
			IntPtr ptrToExpVal = _coreExecutorGateway.MemAllocForExpResult(contextID, Convert.ToChar(managedResVal.attr), sizeInBytes);
			managedResVal = (ManagedExpVal)MarshalUtils.UnMarshalIntPtrToObject(ptrToExpVal, typeof(ManagedExpVal));
		}

		internal void WriteErrorToLog(long contextID, String msg) {
			// Each error, warning, debug and exception entry written from this class carries the
			// same fixed prefix, so entries from this layer can be told apart in the core's log.
			_coreExecutorGateway.WriteErrorToLog(contextID, "[MgGui.dll] " + msg);
		}

		/// <summary>
		/// Writes an internal exception to the log, if the specialLogInternalExceptions log flag is true
		/// </summary>
		internal void WriteExceptionToLog(long contextID, String msg) {
			// When the flag is off nothing is written. When it is on, two separate error entries
			// are written: first the message, then the current stack trace.
			if (Manager.Environment.GetSpecialLogInternalExceptions()) {
				_coreExecutorGateway.WriteErrorToLog(contextID, "[MgGui.dll] " + msg);
				_coreExecutorGateway.WriteErrorToLog(contextID, "[MgGui.dll] " + OSEnvironment.getStackTrace());
			}
		}

		internal void WriteWarningToLog(long contextID, String msg) {
			_coreExecutorGateway.WriteWarningToLog(contextID, "[MgGui.dll] " + msg);
		}

		internal bool ShouldLog(Logger.LogLevels logLevel) { 
			
			return false;
		}

		internal void WriteDebugToLog(long contextID, String msg) {
			_coreExecutorGateway.WriteDebugToLog(contextID, "[MgGui.dll] " + msg);
		}

		internal UInt64 GetActionCount(long contextID, String taskTagstr, int actToFind, RaisedBy raisedBy) {
		    int tagAsInt;
		    // TryParse leaves the tag at 0 when the text is not an integer. For example, "17"
		    // gives 17, while "" or null gives 0, so a bad tag is sent to the core as 0 instead of
		    // throwing.
		    int.TryParse(taskTagstr, out tagAsInt);
			return _coreExecutorGateway.GetActionCount(contextID, tagAsInt, actToFind, GetRaisedByChar(raisedBy));
		}

		internal void AddAction(long contextID, String taskTag, int ditIdx, int actionCode, int val, int row, int keyCode, bool onWideWindow, bool onMultiMark)
		{
		
			// Keeps the caller's keyCode and fixes allowParking to true and the raiser to
			// RaisedBy.ControlNone.
			AddAction(contextID, taskTag, ditIdx, actionCode, val, row, keyCode, onWideWindow, true, RaisedBy.ControlNone, onMultiMark);
		}

		 	
		internal void AddAction(long contextID, String taskTag, int ditIdx, int actionCode, int val, int row, bool onWideWindow, bool allowParking)
		{
			
			// Sends keyCode 0, raiser RaisedBy.ControlNone and no multi-marking, keeping the
			// caller's allowParking.
			AddAction(contextID, taskTag, ditIdx, actionCode, val, row, 0, onWideWindow, allowParking, RaisedBy.ControlNone, false);
		}

		internal void AddAction(long contextID, String taskTag, int ditIdx, int actionCode, int val, int row, bool onWideWindow, bool allowParking, bool isOnMultiMarking)
		{
		
			// Same as the overload above, except that the caller's multi-marking flag is passed
			// through instead of false.
			AddAction(contextID, taskTag, ditIdx, actionCode, val, row, 0, onWideWindow, allowParking, RaisedBy.ControlNone, isOnMultiMarking);
		}

		/// <summary>
		/// Adds an action to the core 
		/// </summary>
		internal void AddAction(long contextID, String taskTag, int ditIdx, int actionCode, int val, int row, bool onWideWindow, bool allowParking, RaisedBy raisedBy, bool isOnMultiMarking = false)		    
		{
			// Sends keyCode 0 but keeps the caller's raiser and multi-marking flag.
			AddAction(contextID, taskTag, ditIdx, actionCode, val, row, 0, onWideWindow, allowParking, raisedBy, isOnMultiMarking);
		}

	/// <summary>
	/// Every AddAction overload ends here, so the closing-task check and the index shift below
	/// apply to all of them.
	/// </summary>
	internal void AddAction(long contextID, String taskTagstr, int ditIdx, int actionCode, int val, int row, int keyCode, 
		                    bool onWideWindow, bool allowParking, RaisedBy raisedBy, bool isOnMultiMarking = false) {
	        int taskTag;
            int.TryParse(taskTagstr, out taskTag);
			Task task = RTEmanager.TasksManager.GetTaskByID(taskTag);
			// The action is dropped only when a task is found and it is closing. A tag with no
			// registered task, including an unparsable tag that became 0, still reaches the core.
			if (task == null || !task.IsClosing) {
				// The gateway receives ditIdx plus one (ditIdx 0 arrives as 1), and the RaisedBy
				// value is reduced to its single-letter code by GetRaisedByChar.
				_coreExecutorGateway.AddAction(contextID, taskTag, ditIdx + 1, actionCode, val, row, keyCode,
					onWideWindow, allowParking, GetRaisedByChar(raisedBy), isOnMultiMarking);
			}
		}

	    internal void AddBrowserTextChangeAction(int action, long contextID, String taskTagstr, int ditIdx, String text) {
                    int taskTag;
                    int.TryParse(taskTagstr, out taskTag);
                	Task task = RTEmanager.TasksManager.GetTaskByID(taskTag);
                	if (task == null || !task.IsClosing) {
                		// Follows the same closing-task rule as AddAction. A null text is sent as
                		// an empty string, so the gateway never receives null text.
                		_coreExecutorGateway.AddBrowserTextChangeEvent(action, contextID, taskTag, ditIdx + 1, text == null ? "" : text);
                	}
                }
      
	    internal void AddColumnClickEvent(long contextID, String taskTagstr, int ditIdx, int dir, int colDitIdx, String colHeader) {
            int taskTag;
            int.TryParse(taskTagstr, out taskTag);		
			// Both the control index and the column index are shifted up by one. For example,
			// ditIdx 2 and colDitIdx 0 arrive as 3 and 1.
			_coreExecutorGateway.AddColumnClickEvent(contextID, taskTag, ditIdx + 1, dir, colDitIdx + 1, colHeader);
		}
        
        internal void AddColumnFilterEvent(long contextID, String taskTagstr, int ditIdx, String columnHeader, int index, int x, int y, int width, int height) {
            int taskTag;
            int.TryParse(taskTagstr, out taskTag);
			// Only ditIdx is shifted. The column index, position and size are passed unchanged.
			_coreExecutorGateway.AddColumnFilterEvent(contextID, taskTag, ditIdx + 1, columnHeader, index, x, y, width, height);
		} 

		internal void ApplyTabOrderAfterTableReorder(long contextID, String taskTagstr, Int32[] tabOrderList) 
		{
			if (tabOrderList != null) {
				IntPtr tabOrderListPtr;
				long tabOrderListLength;
				int taskTag;

				// Edits the caller's array in place, so the caller keeps the shifted values after
				// the call. For example, {0, 2, 1} becomes {1, 3, 2}, and a second call on the
				// same array would shift it again.
				for (int i = 0; i < tabOrderList.Length; i++)
				{
					tabOrderList[i] = tabOrderList[i] + 1;
				}
				tabOrderListPtr = MarshalUtils.MarshalToIntPtr(tabOrderList);
				tabOrderListLength =  tabOrderList.Length;
				int.TryParse(taskTagstr, out taskTag);

				_coreExecutorGateway.ApplyTabOrderAfterTableReorder(contextID, taskTag, tabOrderListPtr, (int)tabOrderListLength);
				// The buffer is released as soon as the gateway returns, so the gateway has to
				// finish with it during the call.
				MarshalUtils.FreeIntPtr(tabOrderListPtr);
			}
		} 

		internal void UpdateTabOrderFromRuntimDesigner(long contextID, String taskTagstr, Int32[] isnList, Int32[] tabIndexList) 
		{
			// A null isnList skips the whole update. The single length passed describes both
			// buffers and is taken from isnList, so tabIndexList is read with that same count.
			if (isnList != null) {
				IntPtr isnListPtr = MarshalUtils.MarshalToIntPtr(isnList);
				IntPtr tabIndexListPtr = MarshalUtils.MarshalToIntPtr(tabIndexList);
				long isnListLength =  isnList.Length;
				int taskTag;
				int.TryParse(taskTagstr, out taskTag);
				_coreExecutorGateway.UpdateTabOrderFromRuntimDesigner(contextID, taskTag, isnListPtr, tabIndexListPtr, (int)isnListLength);
				MarshalUtils.FreeIntPtr(isnListPtr);
				MarshalUtils.FreeIntPtr(tabIndexListPtr);
			}
		} 

		internal void UpdateHiddenControlsList(long contextID, String taskTagstr, Int32[] isnList) 
		{
			// There is no null guard here, so isnList must not be null: its Length is read right
			// after marshalling.
			IntPtr isnListPtr = MarshalUtils.MarshalToIntPtr(isnList);
			long isnListLength =  isnList.Length;
			int taskTag;
			int.TryParse(taskTagstr, out taskTag);
			_coreExecutorGateway.UpdateHiddenControlsList(contextID, taskTag, isnListPtr, (int)isnListLength);
			MarshalUtils.FreeIntPtr(isnListPtr);
		} 

		internal void HandleInternalEventMenuSelection(long contextID, int actionCode, Int32[] paramList, String destContext)
        {
            IntPtr paramListPtr = IntPtr.Zero; 
		    int paramListLength = 0;

		    // A null parameter list is sent as a zero pointer with length 0, so the gateway can
		    // tell "no parameters" apart from an empty buffer.
		    if (paramList != null) {
                paramListPtr = MarshalUtils.MarshalToIntPtr(paramList);
		    	paramListLength =  paramList.Length;
		    }

            _coreExecutorGateway.HandleInternalEventMenuSelection(contextID, actionCode, paramListPtr, paramListLength, destContext);
		}

        internal void HandleUserEventMenuSelection(long contextID, int userEvtIdx, int userEvtCompIndex, int menuCtlIdx, Int32[] paramList, String destContext)
        {
			IntPtr paramListPtr = IntPtr.Zero; 
			int paramListLength = 0;

		    // Same null handling as HandleInternalEventMenuSelection: no list means IntPtr.Zero
		    // and length 0.
		    if (paramList != null) {
                paramListPtr = MarshalUtils.MarshalToIntPtr(paramList);
		    	paramListLength =  paramList.Length;
		    }

            _coreExecutorGateway.HandleUserEventMenuSelection(contextID, userEvtIdx, userEvtCompIndex, menuCtlIdx, paramListPtr, paramListLength, destContext);
		}

	    internal bool IsWaiting() {
	        // The stored context is refreshed only when there is a positive foreground context and
	        // some task has had focus. Otherwise the last recorded value is reused, which is -1 if
	        // neither this method nor AddKeyboardEvent has run yet.
	        if (ContextsManager.GetForegroundContextID() > 0 && RTEmanager.TasksManager.LastFocusedTask != null)
			{
				lastContextID = ContextsManager.GetForegroundContextID();	
			}
			return _coreExecutorGateway.IsWaiting(lastContextID);
		}

		internal int GetSpecialKeyboardBuffering() {
			return _coreExecutorGateway.GetSpecialKeyboardBuffering();
		}

		internal int GetSpecialEditOwnerDrawBorder() {
			return _coreExecutorGateway.GetSpecialEditOwnerDrawBorder();
		}

		internal int GetSpecialAcceleratorTiming() {
			return _coreExecutorGateway.GetSpecialAcceleratorTiming();
		}

		internal void AddKeyboardEvent(long contextID, Modifiers modifier, int keyCode, bool isActChar, char chr, String destContext,
		                               int im0, int im1, int im2, int im3, int im4, int im5, int im6, int im7) {
			// The Korean IME helper logs the raw event, including all eight im values, before it
			// is queued, and only while it is enabled.
			if (KoreanIMEHelper.isEnabled) {
				KoreanIMEHelper.LogAddKeyboardEvent(contextID, keyCode, isActChar, chr, im0, im1, im2, im3, im4, im5, im6, im7);
			}
			// Recording the context here gives IsWaiting a value to fall back on when no
			// foreground context is available.
			lastContextID = contextID;
			// The character goes over as its UTF-16 code unit through the ushort cast, and the
			// modifier is mapped to the EVENT_QUE code by GetModifierCode.
			_coreExecutorGateway.AddKeyboardEvent(contextID, keyCode, GetModifierCode(modifier), isActChar, (ushort)chr, destContext, im0, im1, im2, im3, im4, im5, im6, im7);
		}

		internal void AddKeyboardEvent(long contextID, Modifiers modifier, int keyCode, bool isActChar, char chr, String destContext) {
			// Overload for callers without IME data; all eight im values are sent as zero.
			AddKeyboardEvent(contextID, modifier, keyCode, isActChar, chr, destContext, 0, 0, 0, 0, 0, 0, 0, 0);
		}

		internal void AddTreeEvent(long contextID, int taskTag, int actionCode, int currNode, int nextNode) {
			_coreExecutorGateway.AddTreeEvent(contextID, taskTag, actionCode, currNode, nextNode);
		}

		internal bool IsEnabled(long contextID, int act) {
			return _coreExecutorGateway.IsEnabled(contextID, act);
		}

		internal void EnableCutCopy(long contextID, String taskTag, int ditIdx, bool enable) {
		    int tagAsInt;
		    int.TryParse(taskTag, out tagAsInt);
		    Task task = RTEmanager.TasksManager.GetTaskByID(tagAsInt);
			//task can be null in the following case:
			//the control version of the designer is running, upon expand, this API is called after control task 
			//ended and before this task is removed from the tasks collection. 
			if (task != null && task.getCtrl(ditIdx).InControl){
				// Routed through the main AddAction, so the closing-task check also applies. The
				// enable flag travels in the row argument as 1 or 0, with keyCode 0, the
				// ExternalProc raiser, and both allowParking and multi-marking set to true.
				// Nothing is posted unless the task exists and its control reports InControl.
				AddAction(contextID, taskTag, ditIdx, 573, 239, enable ? 1 : 0, 0, false, true, RaisedBy.ExternalProc, true);
			}
		}

		internal void EnablePaste(long contextID, String taskTag, int ditIdx, bool enable) {
			// Only the context and the flag are sent; the task tag and control index are not
			// passed to the gateway.
			_coreExecutorGateway.EnablePaste(contextID, enable);
		}

		/// <summary>
		/// Numeric modifier codes the gateway expects with keyboard events. GetModifierCode
		/// produces them, and each Modifiers value it handles gets its own code.
		/// </summary>
		private const int EVENT_QUE_NONE = 0;
		private const int EVENT_QUE_CTRL = 1;
		private const int EVENT_QUE_SHIFT = 2;
		private const int EVENT_QUE_ALT = 3;
		private const int EVENT_QUE_X = 4;
		private const int EVENT_QUE_Y = 5;
		private const int EVENT_QUE_Z = 6;

		/// <summary>
		/// Goes through the modifiers in turn and keeps the first match. Any value not listed falls
		/// back to EVENT_QUE_NONE, the same as Modifiers.NONE. For example, Modifiers.SHIFT gives 2
		/// and Modifiers.VK_Z gives 6.
		/// </summary>
		internal static int GetModifierCode(Modifiers modifier) {
			int code = EVENT_QUE_NONE;
			if (modifier == Modifiers.NONE) {
				code = EVENT_QUE_NONE;
			}
			else if (modifier == Modifiers.CTRL) {
				code = EVENT_QUE_CTRL;
			}
			else if (modifier == Modifiers.SHIFT) {
				code = EVENT_QUE_SHIFT;
			}
			else if (modifier == Modifiers.ALT) {
				code = EVENT_QUE_ALT;
			}
			else if (modifier == Modifiers.VK_X) {
				code = EVENT_QUE_X;
			}
			else if (modifier == Modifiers.VK_Y) {
				code = EVENT_QUE_Y;
			}
			else if (modifier == Modifiers.VK_Z) {
				code = EVENT_QUE_Z;
			}
			return code;
		}

		/// <summary>
		/// Reduces the enum to the single letter that the gateway takes. RaisedBy.ControlNone and
		/// any value not listed produce the null character 0; for example, ControlKeyboard gives
		/// 'K'.
		/// </summary>
		private static char GetRaisedByChar(RaisedBy raisedBy) {
			char raisedByChar = (char)0;
			switch (raisedBy) {
				case RaisedBy.ControlFunction:
					raisedByChar = 'F';
					break;
				case RaisedBy.ControlGui:
					raisedByChar = 'G';
					break;
				case RaisedBy.ControlWindows:
					raisedByChar = 'W';
					break;
				case RaisedBy.ControlKeyboard:
					raisedByChar = 'K';
					break;
				case RaisedBy.ExternalProc:
					raisedByChar = 'I';
					break;
				case RaisedBy.ControlInternal:
					raisedByChar = 'V';
					break;
			}
			return raisedByChar;
		}

		internal String GetMessageString(String messageID) {
			// The message id string is first converted by ConstMap.GetConstMsgId, and the gateway
			// is asked with the converted value.
			return _coreExecutorGateway.GetMessageString(ConstMap.GetConstMsgId(messageID));
		}

		internal String TranslateLogicalName(long contextID, String logicalName) {
			return _coreExecutorGateway.TranslateLogicalName(contextID, logicalName);
		}

		internal String GetHelpFile() {
			return _coreExecutorGateway.GetHelpFile();
		}

		internal String TranslateByMLS(long contextID, String mlsString) {
			return _coreExecutorGateway.TranslateByMLS(contextID, mlsString);
		}

		internal void PrintPreviewSetCursor(IntPtr printPreviewDataPtr) {
			_coreExecutorGateway.PrintPreviewSetCursor(printPreviewDataPtr);
		}
		internal void PrintPreviewStart(long contextID, IntPtr ioPtr, int copies, bool enablePDlg, IntPtr hWnd) {
			_coreExecutorGateway.PrintPreviewStart(contextID, ioPtr, copies, enablePDlg, hWnd);
		}

		internal int InvokeUDP(double contextId)
		{
		    return _coreExecutorGateway.InvokeUDP(contextId);
		}

		internal void PrintPreviewUpdate(IntPtr prnPrevData) {
			_coreExecutorGateway.PrintPreviewUpdate(prnPrevData);
		}

		internal void CreateRichWindow(long contextID, IntPtr ctrlPtr, IntPtr prmPtr, uint style, uint dwExStyle) {
			_coreExecutorGateway.CreateRichWindow(contextID, ctrlPtr, prmPtr, style, dwExStyle);
		}

		internal IntPtr CreateGuiWindow(uint exStyle, String className, String windowName, uint style, int x, int y, int width,
		                              int height, IntPtr hwndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lParam) {
			return _coreExecutorGateway.CreateGuiWindow(exStyle, className, windowName, style, x, y, width, height, hwndParent, hMenu,
				hInstance, lParam);
		}

		internal void PrintPreviewClose(IntPtr printPreviewDataPtr) {
			_coreExecutorGateway.PrintPreviewClose(printPreviewDataPtr);
		}

		internal void DestroyGuiWindow(IntPtr hWndPtr) {
			_coreExecutorGateway.DestroyGuiWindow(hWndPtr);
		}

		internal int ShowPrintDialog(IntPtr gpd){
			return _coreExecutorGateway.ShowPrintDialog(gpd);
		}

		internal void ProcessTimerEvent(long contextID, int timerHdl) {
			_coreExecutorGateway.ProcessTimerEvent(contextID, timerHdl);
		}

		internal void ProcessDotNetEvent(long contextID, int taskTag, int ditIdx, String eventName, int senderDNObjectsCollectionKey, int[] parametersDNObjectsCollectionKeys) {
			// parametersDNObjectsCollectionKeys must not be null, because its Length is read both
			// for the debug entry and for the gateway call.
			IntPtr parametersDNObjectsCollectionKeysPtr = MarshalUtils.MarshalToIntPtr(parametersDNObjectsCollectionKeys);	

            WriteDebugToLog(contextID, String.Format("Processing .Net event \"{0}\": taskID={1}, ditIdx={2}, senderDNObjectsCollectionKey={3}, {4} parameters", 
            	eventName, taskTag, ditIdx, senderDNObjectsCollectionKey, parametersDNObjectsCollectionKeys.Length));

			// The control index is shifted up by one, while the debug line above logs the
			// unshifted value.
			_coreExecutorGateway.ProcessDotNetEvent(contextID, taskTag, ditIdx + 1, eventName, senderDNObjectsCollectionKey, parametersDNObjectsCollectionKeysPtr, parametersDNObjectsCollectionKeys.Length);
			
			// Runs before FreeIntPtr, while the buffer is still allocated; after FreeIntPtr the
			// pointer can no longer be read.
			MarshalUtils.UnMarshalToArray(parametersDNObjectsCollectionKeysPtr, parametersDNObjectsCollectionKeys);
			MarshalUtils.FreeIntPtr(parametersDNObjectsCollectionKeysPtr);	
		}

		internal void GetDNControlEventsDetails(long contextID,int ditIdx, out int dnObjectsCollectionKey, out String allTasksDNEventsNames) {
			IntPtr dnObjectsCollectionKeyPointer = new IntPtr(0);
			IntPtr allTasksDNEventsNamesPointer = new IntPtr(0);

			// The gateway fills both pointers. Each one is read once and then handed back to the
			// deallocator that matches its kind, the int deallocator for the key and the string
			// deallocator for the names.
			_coreExecutorGateway.GetDNControlEventsDetails(contextID, ditIdx + 1, ref dnObjectsCollectionKeyPointer, ref allTasksDNEventsNamesPointer);

			dnObjectsCollectionKey = Marshal.ReadInt32(dnObjectsCollectionKeyPointer);
			_coreExecutorGateway.DeAllocateUnmanagedMemoryForInt(dnObjectsCollectionKeyPointer);				
			
			// The names arrive as an ANSI string, unlike GetFieldValue, which reads a Unicode
			// buffer.
			allTasksDNEventsNames = Marshal.PtrToStringAnsi(allTasksDNEventsNamesPointer);			
			_coreExecutorGateway.DeAllocateUnmanagedMemoryForString(allTasksDNEventsNamesPointer);

		}

		internal int GetDNControlKey(long contextID,int ditIdx) {
			return _coreExecutorGateway.GetDNControlKey(contextID, ditIdx + 1);
		}	

		internal void ResetDNFieldNullVal(long contextID, int ditIdx) {
			_coreExecutorGateway.ResetDNFieldNullVal(contextID, ditIdx + 1);
		}

		internal IntPtr GetItemVal(long contextID, int itmIdx) {
			return _coreExecutorGateway.GetItemVal(contextID, itmIdx); 
		}

		internal void SetItemVal(long contextID, int itmIdx, int dnMemberInfoCollectionKey) {
			_coreExecutorGateway.SetItemVal(contextID, itmIdx, dnMemberInfoCollectionKey); 
		}

        internal void GetFieldValue(long contextID, int taskTag, int fldIdx, ref String value, ref bool isNull)
        {
            IntPtr tempBuffer = IntPtr.Zero;
            _coreExecutorGateway.GetFieldValue(contextID, taskTag, fldIdx, ref tempBuffer,ref isNull);
            // Read as UTF-16. If the gateway leaves the buffer at IntPtr.Zero, PtrToStringUni
            // gives null, so value can come back null.
            value = Marshal.PtrToStringUni(tempBuffer);
            _coreExecutorGateway.DeAllocateUnmanagedMemoryForString(tempBuffer);
        }

		internal int GetDVControlPosition(long contextID, int taskTag) {
			return _coreExecutorGateway.GetDVControlPosition(contextID, taskTag);
		}
		
		internal bool IsFieldNull(long contextID, int fldIdx, int taskTag)
		{
			return _coreExecutorGateway.IsFieldNull(contextID, fldIdx, taskTag);
		}

        internal void UpdateFieldValueAndStartRecompute(long contextID, int taskTag, int fldIdx, String value, bool isNull)
        {
            _coreExecutorGateway.UpdateFieldValueAndStartRecompute(contextID, taskTag, fldIdx, value, isNull);
        }

        internal int GetAncestorTaskID(long contextID, int taskTag, int genaration)
        {
            return _coreExecutorGateway.GetAncestorTaskID(contextID, taskTag, genaration);
        }

		internal int GetTaskDepth(long contextID, int taskID)
		{
			return _coreExecutorGateway.GetTaskDepth(contextID, taskID);
		}

		internal String GetDataViewContent(TaskBase task,
			int generation,
			String taskVarList,
			DataViewOutputType outputType,
			int destinationDataSourceNumber,
			String listIndexesOfDestinationSelectedFields)
		{
			// task must not be null, since its ContextID is read to choose the context.
			return _coreExecutorGateway.GetDataViewContent(task.ContextID, generation, taskVarList);
		}

		internal int GetTriggeringTaskID(long contextID, int taskID)
		{
			return _coreExecutorGateway.GetTriggeringTaskID(contextID, taskID);
		}

		internal bool IsBatchRunningInContext(long contextID)
		{
			return _coreExecutorGateway.IsBatchRunningInContext(contextID);
		}

		internal void SubformRefresh(long contextID, String taskTagstr, int ditIdx, bool isHidden)
		{
			// Uses the string overload of GetTaskByID; when no task matches the tag, the refresh
			// is not sent.
			if (RTEmanager.TasksManager.GetTaskByID(taskTagstr) != null)
			{
			    int taskTag;
                int.TryParse(taskTagstr, out taskTag);
                _coreExecutorGateway.SubformRefresh(contextID, taskTag, ditIdx, isHidden);
			}
		}

		/* unused */
		private void TestManagedToUnmanagedSampleMethod()
		{
			BridgeTestClass_M[] structsArray;
			structsArray = new SharedTypes_Managed.BridgeTestClass_M[2];
			
			for (int i = 0; i < structsArray.Length; i++)
			{
				structsArray[i] = new BridgeTestClass_M();
				structsArray[i].iVar = i;
			}
			
			Int32[] intsArray = { 1, 2, 3, 4, 5 };
			
			String retStrRef;
			Int32 retIntRef;
			ManagedToUnmanagedSampleMethod("Hello", 10, 10.2, false, structsArray, out retStrRef, out retIntRef, intsArray);
		}
		
		internal void ManagedToUnmanagedSampleMethod(String s, Int32 i, Double d, bool b, BridgeTestClass_M[] structsArray, out String strRef, out Int32 intRef, Int32[] intsArray)
		{
			IntPtr tempStrBuffer = new IntPtr(0);
			IntPtr tempIntPointer = new IntPtr(0);

			// Both arrays are copied into unmanaged buffers before the call. Each one is read back
			// and freed afterwards, the structs first and then the ints.
			IntPtr structsArrayPtr = MarshalUtils.MarshalToIntPtr(structsArray);
			IntPtr intsArrayPtr = MarshalUtils.MarshalToIntPtr(intsArray);
			
			_coreExecutorGateway.ManagedToUnmanagedSampleMethod(s, i, d, b, structsArrayPtr, structsArray.Length, ref tempStrBuffer, ref tempIntPointer, intsArrayPtr, intsArray.Length);

			MarshalUtils.UnMarshalToArray(structsArrayPtr, structsArray);
			MarshalUtils.FreeIntPtr(structsArrayPtr);
		    MarshalUtils.UnMarshalToArray(intsArrayPtr, intsArray);
			MarshalUtils.FreeIntPtr(intsArrayPtr);
			
			// The string is read as ANSI while the pointer is still valid; it is released only
			// after this read.
			strRef = Marshal.PtrToStringAnsi(tempStrBuffer);
			//In order to avoid MemoryLeak, after reading the data from the unmanaged, we must Free the Unmanaged data.					
			_coreExecutorGateway.DeAllocateUnmanagedMemoryForString(tempStrBuffer);

			// Same read-then-release order for the int: the value is copied out before
			// DeAllocateUnmanagedMemoryForInt runs.
			intRef = Marshal.ReadInt32(tempIntPointer);
			_coreExecutorGateway.DeAllocateUnmanagedMemoryForInt(tempIntPointer);	
		}

		internal void FreeUnmanagedIntPtr(IntPtr ptr)
		{
			_coreExecutorGateway.FreeUnmanagedIntPtr(ptr);
		}

		internal String SerializeTask(long contextID, int taskID)
		{
			return _coreExecutorGateway.SerializeTask(contextID, taskID);
		}

		internal bool IsTaskInExitingEditMode(long contextID, int taskID)
		{
			return _coreExecutorGateway.IsTaskInExitingEditMode(contextID, taskID);
		}

		internal void RaiseContextSwitchEvents(Double gotFocusCtxID, Double lostFocusCtxID)
		{
			_coreExecutorGateway.RaiseContextSwitchEvents(gotFocusCtxID, lostFocusCtxID);
		}
		internal void SetModal(long contextID, int taskTag, bool on)
		{
			_coreExecutorGateway.SetModal(contextID, taskTag, on);
		}

		internal bool IsKeyAssociatedWithAction(int actionCode, int keyCode)
		{
			return _coreExecutorGateway.IsKeyAssociatedWithAction(actionCode, keyCode);
		}

		internal void Stop()
		{

		}

		internal char GetLanguage()
		{
			return _coreExecutorGateway.GetLanguage();
		}

		internal char GetDateMode(int compIdx)
		{
			// The component index is shifted down by one, so compIdx 1 reaches the gateway as 0;
			// GetCentury below does the same.
			return _coreExecutorGateway.GetDateMode(compIdx - 1);
		}

		internal int GetCentury(int compIdx)
		{
			return _coreExecutorGateway.GetCentury(compIdx - 1);
		}

		internal char GetDate()
		{
			return _coreExecutorGateway.GetDate();
		}

		internal char GetTime()
		{
			return _coreExecutorGateway.GetTime();
		}

		internal char GetDecimal()
		{
			return _coreExecutorGateway.GetDecimal();
		}

		internal bool CanReplaceDecimalSeparator()
		{
			return _coreExecutorGateway.CanReplaceDecimalSeparator();
		}

		internal char GetThousands()
		{
			return _coreExecutorGateway.GetThousands();
		}

		internal int GetDefaultColor()
		{
			return _coreExecutorGateway.GetDefaultColor();
		}

		internal int GetDefaultFocusColor()
		{
			return _coreExecutorGateway.GetDefaultFocusColor();
		}

		internal int GetDefaultDisabledColor()
		{
			return _coreExecutorGateway.GetDefaultDisabledColor();
		}

		internal String GetGUID()
		{
			return _coreExecutorGateway.GetGUID();
		}

		internal String GetControlsPersistencyPath()
		{
			return _coreExecutorGateway.GetControlsPersistencyPath();
		}

		internal int GetTooltipTimeout()
		{
			return _coreExecutorGateway.GetTooltipTimeout();
		}

		internal bool GetSpecialEditLeftAlign()
		{
			return _coreExecutorGateway.GetSpecialEditLeftAlign();
		}

		internal bool GetSpecialRenderEditAndTextAsControls()
		{
			return _coreExecutorGateway.GetSpecialRenderEditAndTextAsControls();
		}

		internal bool GetImeAutoOff()
		{
			return _coreExecutorGateway.GetImeAutoOff();
		}

		internal int GetLocalMagicFlag(int flg, int defval)
		{
			return _coreExecutorGateway.GetLocalMagicFlag(flg, defval);
		}

		internal String GetExtraGengo(int idx)
		{
			return _coreExecutorGateway.GetExtraGengo(idx);
		}

		internal int GetSignificantNumSize()
		{
			return _coreExecutorGateway.GetSignificantNumSize();
		}

		internal int GetDebugLevel()
		{
			return _coreExecutorGateway.GetDebugLevel();
		}

		internal int GetCodePage()
		{
			return _coreExecutorGateway.GetCodePage();
		}

		internal bool GetAccessTest()
		{
			return _coreExecutorGateway.GetAccessTest();
		}

		internal bool GetSpecialTextSizeFactoring()
		{
			return _coreExecutorGateway.GetSpecialTextSizeFactoring();
		}

		internal bool GetSpecialFlatEditOnClassicTheme()
		{
			return _coreExecutorGateway.GetSpecialFlatEditOnClassicTheme();
		}

		internal bool GetSpecialRadioSpacingV9Compatibility()
		{
			return _coreExecutorGateway.GetSpecialRadioSpacingV9Compatibility();
		}

		internal bool GetSpecialOldZorder()
		{
			return _coreExecutorGateway.GetSpecialOldZorder();
		}
	
		internal bool GetSpecialRestoreMaximizedForm()
		{
			return _coreExecutorGateway.GetSpecialRestoreMaximizedForm();
		}

		internal bool GetSpecialUseColorForRadio() 
		{
			return _coreExecutorGateway.GetSpecialUseColorForRadio();
		}

		internal bool GetSpecialEditShiftRightAligned()
		{
			return _coreExecutorGateway.GetSpecialEditShiftRightAligned();
		}

		internal bool GetSpecialIgnoreBGinModify()
		{
			return _coreExecutorGateway.GetSpecialIgnoreBGinModify();
		}

		internal bool GetSpecialSwipeFlickeringRemoval()
		{
			return _coreExecutorGateway.GetSpecialSwipeFlickeringRemoval();
		}

		internal bool GetSpecialDisableMouseWheel()
		{
			return _coreExecutorGateway.GetSpecialDisableMouseWheel();
		}

		internal bool GetSpecialComboShowBorder()
		{
			return _coreExecutorGateway.GetSpecialComboShowBorder();
		}

		internal bool GetWindowsXPThemes()
		{
			return _coreExecutorGateway.GetWindowsXPThemes();
		}

		internal bool GetBackgroundMode()
		{
			return _coreExecutorGateway.GetBackgroundMode();
		}

		internal String GetDropUserFormats(long contextID)
		{
			return _coreExecutorGateway.GetDropUserFormats(contextID);
		}

		internal bool GetSpecialEngLogon() {
			return _coreExecutorGateway.GetSpecialEngLogon();
		}

		internal bool GetSpecialIgnoreButtonFormat() {
			return _coreExecutorGateway.GetSpecialIgnoreButtonFormat();
		}

        internal bool GetSpecialSwfControlNameProperty() {
			return _coreExecutorGateway.GetSpecialSwfControlNameProperty();
        }

		internal bool GetSpecialNumpadPlusChar() {
			return _coreExecutorGateway.GetSpecialNumpadPlusChar();
		}

		internal bool GetSpecialLogInternalExceptions() {
			return _coreExecutorGateway.GetSpecialLogInternalExceptions();
		}

		internal bool GetSpecialLegacyTrimRange() {
			return _coreExecutorGateway.GetSpecialLegacyTrimRange();
		}

		internal bool GetSpecialFirstRangeOnEmptyField() {
			return _coreExecutorGateway.GetSpecialFirstRangeOnEmptyField();
		}

		internal bool GetSpecialMainDisplayReevaluateOnVisibilityChange() {
			return _coreExecutorGateway.GetSpecialMainDisplayReevaluateOnVisibilityChange();
		}

		internal bool GetSpecialAnsiBlobCheckNull() {
			return _coreExecutorGateway.GetSpecialAnsiBlobCheckNull();
		}

		internal bool GetSpecialTableReduceTitleHeight()
		{
			return _coreExecutorGateway.GetSpecialTableReduceTitleHeight();
		}

		internal bool GetSpecialUseBGColorForDisabledEdit() {
			return _coreExecutorGateway.GetSpecialUseBGColorForDisabledEdit();
		}

		internal bool GetSpecialDotNetAllowZeroDate() {
			return _coreExecutorGateway.GetSpecialDotNetAllowZeroDate();
		}

		internal bool GetSpecialReuseTableEditor() {
			return _coreExecutorGateway.GetSpecialReuseTableEditor();
		}

		internal void HandleOSCommandMenuSelection(long contextID, String osCommand, bool wait, int show, bool isFromAccKey)
		{
			_coreExecutorGateway.HandleOSCommandMenuSelection(contextID, osCommand, wait, show, isFromAccKey);
		}

		internal void HandleProgramMenuSelection(long contextID, int prgIdx, int compIdx, int menuCtlIdx, Int32[] prgArgs, int retCtxIdVee, char srcContext, bool callFromAccKey, GuiMgForm activeForm)
        {
            IntPtr prgArgsPtr = IntPtr.Zero;			
		    int prgArgsLength = 0;

		    // Same null handling for program arguments: none means a zero pointer and length 0.
		    if (prgArgs != null) {
                prgArgsPtr = MarshalUtils.MarshalToIntPtr(prgArgs);
		    	prgArgsLength =  prgArgs.Length;
		    }

		    // activeForm must be an MgFormBase, or the cast throws InvalidCastException. When it
		    // has an internal help window, action 14 is posted for the form's task through
		    // RTEmanager.CoreExecutor before the menu selection is passed to the gateway, so that
		    // call happens first.
		    if (((MgFormBase)activeForm).GetInternalHelpWindowForm() != null)
		    {
			    RTEmanager.CoreExecutor.AddAction(contextID, ((MgFormBase)activeForm).getTask().getTaskTag(), 0, 14, 0, 0, false, true, false);
		    }
			// srcContext is sent as the numeric code of the char, not as a character.
			_coreExecutorGateway.HandleProgramMenuSelection(contextID, prgIdx, compIdx, menuCtlIdx, prgArgsPtr, prgArgsLength, 
				retCtxIdVee, (Int32)srcContext, callFromAccKey);
		}

		internal void HandleHelpOnMenuEvent(GuiMenuEntry menuEntry, GuiMgForm activeForm)
		{
			TaskBase task = ((MgFormBase)activeForm).getTask();

			if (((MgFormBase)activeForm).GetInternalHelpWindowForm() != null)
			{
				RTEmanager.CoreExecutor.AddAction(task.ContextID, ((MgFormBase)activeForm).getTask().getTaskTag(), 0, 14, 0, 0, false, true, false);
			}
			// The tag is parsed with int.Parse, unlike the TryParse used elsewhere, so a
			// non-numeric tag throws FormatException here instead of becoming 0. The task must
			// also be an rte Task for the cast to succeed.
			_coreExecutorGateway.HandleHelpInvokedOnMenu(task.ContextID, int.Parse(((Task)task).getTaskTag()), menuEntry.Help);
		}

		internal void HandleHelpCloseEvent(GuiMgForm activeForm)
		{
			// Reads the help window and the task from ParentForm, not from activeForm, so
			// ParentForm must not be null. Nothing is posted when the parent has no help window.
			if (((MgFormBase)activeForm).ParentForm.GetInternalHelpWindowForm() != null)
			{
				var task = ((MgFormBase)activeForm).ParentForm.getTask();
				RTEmanager.CoreExecutor.AddAction(task.ContextID, task.getTaskTag(), 0, 14, 0, 0, false, true, false);
			}
		}

		internal void CopyData(long contextID, IntPtr copyData)
		{
			_coreExecutorGateway.CopyData(contextID, copyData);
		}
	}
}
