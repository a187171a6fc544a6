/*
 * Turns GUI events (internal, keyboard, GUI-triggered, browser and column events) into core
 * executor calls. Each call passes the owning task's ContextID and task tag. A wide control is
 * reported by its wide parent's dit index. The constructor hooks this instance to static Events
 * delegates for event time, font orientation and the AllowFormsLock flag.
 */
using com.torrimex.unipaas;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.events;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;
using com.torrimex.unipaas.util;
using com.torrimex.util;

namespace com.torrimex.rte.events
{
	/// <summary>
	/// Events manager for the runtime,
	/// the class is a wrapper for the Core class.
	/// It responsable for processing gui events and transfer them for the exectutor (core)
	/// </summary>
	class EventsManager : IEventsManager
	{					
		/// <summary>
		/// An internal event of the control at the display line (a drop on it), for the core.
		/// </summary>
		public void addInternalEvent(MgControlBase ctrl,
			int displayLine, int eventCode)
		{
			// A wide control is identified to the core by the wide parent control of its top-most
			// form, not by its own dit index.
			int ditIdx = ctrl.isWideControl() ? ctrl.getTopMostForm().getWideParentControl().getDitIdx() : ctrl.getDitIdx();
			RTEmanager.CoreExecutor.AddAction(ctrl.getForm().getTask().ContextID, ctrl.getForm().getTask().getTaskTag(),
				ditIdx, eventCode, 0, displayLine, ctrl.isWideControl(), true);
		} // end function addInternalEvent

		public void AddKeyboardEvent(MgFormBase form, MgControlBase ctrl, Modifiers modifier, int keyCode,
				    int start, int end, string text, ImeParam im, bool isActChar, string suggestedValue, int code)
		{
			int indexVal = 0;
			long contextID = 0;
			int ditIdx = -1;
			if (ctrl != null)
				ditIdx = ctrl.isWideControl() ? ctrl.getTopMostForm().getWideParentControl().getDitIdx() : ctrl.getDitIdx();

			//get current task tag
			TaskBase task = form != null ? form.getTask() : ctrl.getForm().getTask();

			//get current context id
			if (task != null)
				contextID = task.ContextID;
			else if (ctrl.getForm() != null)
				contextID = ctrl.getForm().ParentForm.getTask().ContextID;

			// For code 461, suggestedValue must parse as an integer; Int32.Parse throws
			// FormatException otherwise. The parsed value goes to the core as the index value.
			if (code == 461)
			{
				int displayLine = ctrl.getForm().DisplayLine;

				// actions for GuiCNRLYearMonth
				indexVal = System.Int32.Parse(suggestedValue);

				// A control other than a year-month edit sends action 242 and its computed
				// activate-upon-entry property. A year-month edit instead forwards the original
				// code together with keyCode.
				if(ctrl.Type != MgControlType.CTRL_TYPE_YEAR_MONTH_EDIT)
				{
					int action = 242;
					RTEmanager.CoreExecutor.AddAction(contextID, task.getTaskTag(),
						ditIdx, action, indexVal, displayLine, ctrl.isWideControl(), ctrl.GetComputedBooleanProperty((int)PropInterface.PROP_TYPE_ACTIVATE_UPON_ENTRY, true), false);
				}
				else
				{
					RTEmanager.CoreExecutor.AddAction(contextID, task.getTaskTag(),
						ditIdx, code, indexVal, displayLine, keyCode, ctrl.isWideControl(), false);
				}
			}
			else if (ctrl != null && ctrl.getForm().IsHelpWindow)
				RTEmanager.CoreExecutor.AddAction(contextID, ctrl.getForm().ParentForm.getTask().getTaskTag(),
					ditIdx, 14, indexVal, keyCode, ctrl.isWideControl(), true, false);
			else
			{
				// Only the first character of text is sent; null or empty text becomes '\0'.
				char textChar = !string.IsNullOrEmpty(text) ? text[0] : '\0';

				// IME message details are forwarded only when the locale's default language is
				// Korean and IME parameters are present; otherwise every IME argument is zero.
				if (UtilStrByteMode.isLocaleDefLangKOR() && im != null)
				{
					RTEmanager.CoreExecutor.AddKeyboardEvent(contextID, modifier, keyCode, isActChar,
						textChar, "", (int)im.HWnd, im.Msg, (int)im.WParam, (int)im.LParam, im.CompChar,
						im.isComposition ? 1 : 0, im.isCandidateWin ? 1 : 0, 0);
				}
				else
					RTEmanager.CoreExecutor.AddKeyboardEvent(contextID, modifier, keyCode, isActChar, textChar, "",0,0,0,0,0,0,0,0);
			}
		}

		/// <summary>
		/// Adds a void (no parameter) internal event that should be processed prior 
		/// to users' internal events
		/// </summary>
		/// <param name="ctrl">the control</param>
		/// <param name="eventCode">the event code</param>
		/// <param name="priority">the event's priority</param>
		public void addInternalEvent(MgControlBase ctrl, int eventCode, Priority priority)
		{
			int ditIdx = ctrl.isWideControl() ? ctrl.getTopMostForm().getWideParentControl().getDitIdx() : ctrl.getDitIdx();

			// Only event code 59 reaches the core; this overload sends no call for any other code.
			if (eventCode == 59)
			{
				RTEmanager.CoreExecutor.AddAction(ctrl.getForm().getTask().ContextID, ctrl.getForm().getTask().getTaskTag(),
					ditIdx, eventCode, 0, 0, ctrl.isWideControl(), true, false);
			}
		}

		public void addGuiTriggeredEvent(MgControlBase ctrl, int code, int line)
		{
			// Forwards with no .NET arguments and onMultiMark false, which leads to
			// RaisedBy.Unknown.
			addGuiTriggeredEvent(ctrl,code,line,null,false);
		}
		public void addGuiTriggeredEvent(MgControlBase ctrl, int code, int line, Modifiers modifiers) 
		{
			int ditIdx = ctrl.isWideControl() ? ctrl.getTopMostForm().getWideParentControl().getDitIdx() : ctrl.getDitIdx();

			// Sends the converted modifier code in the slot where the other overloads pass -1 or
			// 0.
			RTEmanager.CoreExecutor.AddAction(ctrl.getForm().getTask().ContextID, ctrl.getForm().getTask().getTaskTag(), ditIdx,
				code, CoreExecutor.GetModifierCode(modifiers), line, ctrl.isWideControl(), false, false);
		}

		public void addGuiTriggeredEvent(MgControlBase ctrl, int code, int line, object[] dotNetArgs, bool onMultiMark)
		{
			addGuiTriggeredEvent(ctrl, code, line, dotNetArgs, RaisedBy.Unknown, onMultiMark);
		}

		public void addGuiTriggeredEvent(MgControlBase ctrl, int code, int line, object[] dotNetArgs, RaisedBy raisedBy, bool onMultiMark)
		{
			int ditIdx = ctrl.isWideControl() ? ctrl.getTopMostForm().getWideParentControl().getDitIdx() : ctrl.getDitIdx();

			// A control that isn't repeatable, on a form without a tree, is reported at the form's
			// DisplayLine instead of the given line. Codes 409 and 560 keep the line the caller
			// gave.
			if (!ctrl.IsRepeatable && (!ctrl.getForm().hasTree()) && code != 409 && code != 560)
				line = ctrl.getForm().DisplayLine;

			RTEmanager.CoreExecutor.AddAction(ctrl.getForm().getTask().ContextID, ctrl.getForm().getTask().getTaskTag(),
				ditIdx, code, -1, line, ctrl.isWideControl(), ctrl.GetComputedBooleanProperty((int)PropInterface.PROP_TYPE_ACTIVATE_UPON_ENTRY, true),
				raisedBy, onMultiMark);
		}

		// Add an event which is not related to a control
		public void addGuiTriggeredEvent(ITask task, int code)
		{
			addGuiTriggeredEvent(task, code, false);
		}

		public void addGuiTriggeredEvent(ITask task, int code, bool onMultiMark)
		{
			// Index -1 marks that no control is involved. The ITask must be a TaskBase, or the
			// cast throws InvalidCastException.
			RTEmanager.CoreExecutor.AddAction(((TaskBase)task).ContextID, task.getTaskTag(), -1, code, 0, 0, true, false, onMultiMark);
		}

		/// <summary>
		/// Add an event which is not related to a control but we want to supply with RaisedBy information
		/// </summary>
		/// <param name="task"></param>
		/// <param name="code"></param>
		/// <param name="raisedBy"></param>
		public void addGuiTriggeredEvent(ITask task, int code, RaisedBy raisedBy)
		{
			RTEmanager.CoreExecutor.AddAction(((TaskBase)task).ContextID, task.getTaskTag(), -1, code, 0, 0, 0, true, false, raisedBy, false);
		}

		public void AddBrowserTextChangeEvent(int action , MgControlBase browserControl, string text)
		{
			// Text changes are reported against the column's child control; if there is none,
			// nothing is sent.
			MgControlBase columnCtrl = browserControl.getColumnChildControl();
			if (columnCtrl != null)
				RTEmanager.CoreExecutor.AddBrowserTextChangeAction(action, browserControl.getForm().getTask().ContextID, browserControl.getForm().getTask().getTaskTag(), columnCtrl.getDitIdx(), text);
		}

		public void AddColumnClickEvent(MgControlBase columnCtrl, int direction, string columnHeader)
		{
			// A click is sent only when the child control is bound to a field. Both the child's
			// and the column's dit indexes are passed.
			MgControlBase childCtrl = columnCtrl.getColumnChildControl(true);
			if(childCtrl != null && childCtrl.getField() != null)
				RTEmanager.CoreExecutor.AddColumnClickEvent(columnCtrl.getForm().getTask().ContextID, columnCtrl.getForm().getTask().getTaskTag(),
					childCtrl.getDitIdx(), direction, columnCtrl.getDitIdx(), columnHeader);
		}

		public void AddColumnFilterEvent(MgControlBase columnCtrl, string columnHeader, int x, int y, int width, int height)
		{
			MgControlBase childCtrl = columnCtrl.getColumnChildControl();
			// Like a column click, but the core also gets the child's variable index and the given
			// rectangle.
			if (childCtrl != null && childCtrl.getField() != null)
				RTEmanager.CoreExecutor.AddColumnFilterEvent(columnCtrl.getForm().getTask().ContextID, columnCtrl.getForm().getTask().getTaskTag(),
					childCtrl.getDitIdx(), columnHeader, childCtrl.GetVarIndex(), x, y, width, height);
		}

		internal EventsManager()
		{
			// These static events point at this instance's handlers, so handlers are added once
			// for each EventsManager constructed.
			Events.GetEventTimeEvent += new Events.GetEventTimeDelegate(GetEventTime);
			Events.ControlFontOrientationSupportCheckEvent += new Events.ControlFontOrientationSupportCheckDelegate(IsControlFontOrientationSupport);

			// events for AllowFormsLock property
			Events.AllowFormsLockSetEvent += new Events.AllowFormsLockSetDelegate(setAllowFormsLock);
			Events.AllowFormsLockGetEvent += new Events.AllowFormsLockGetDelegate(getAllowFormsLock);
			// Form locking is allowed until a handler for AllowFormsLockSetEvent sets it
			// otherwise.
			AllowFormsLock = true;
		} // end constructor

		/// <summary>
		/// is the client allows lick
		/// </summary>
		internal bool AllowFormsLock { get; set; }

		internal bool IsControlFontOrientationSupport()
		{
			return true;
		}

		/// <summary>
		/// get current event time out part
		/// </summary>
		internal long GetEventTime()
		{
			long eventTimeout = 0;
			// Returns 1 while the core is not waiting, and 0 while it is.
			if( ! RTEmanager.CoreExecutor.IsWaiting() )
				eventTimeout = 1;
			return eventTimeout;
		}


		internal void setAllowFormsLock(bool val)
		{
			AllowFormsLock = val;
		}

		internal bool getAllowFormsLock()
		{
			return AllowFormsLock;
		}
	
	} // end class EventsManager
} // end namespace
