// Part of the runtime's managed GUI framework (com.torrimex.unipaas), written here because only
// 003 uses it: the interfaces through which the GUI layer calls back into the runtime.
using System;
using com.torrimex.unipaas.gui;
using com.torrimex.unipaas.management.gui;
using com.torrimex.unipaas.management.tasks;

namespace com.torrimex.unipaas.management.events
{
	public enum Priority { LOWEST = 1, LOW, HIGH }

	public interface IActionManager
	{
		void enable(int act, bool enable);
		bool isEnabled(int act);
		int getActCount(int act);
		void enableList(int[] act, bool enable, bool onlyIfChanged);
		void enableEditingActions(bool enable);
		void enableMLEActions(bool enable);
		void enableRichEditActions(bool enable);
		void enableTreeActions(bool enable);
		void enableNavigationActions(bool enable);
		void checkPasteEnable(MgControlBase ctrl);
	}

	public interface IEventsManager
	{
		void addInternalEvent(MgControlBase ctrl, int displayLine, int eventCode);
		void AddKeyboardEvent(MgFormBase form, MgControlBase ctrl, Modifiers modifier, int keyCode, int start, int end, string text, ImeParam im, bool isActChar, string suggestedValue, int code);
		void addInternalEvent(MgControlBase ctrl, int eventCode, Priority priority);
		void addGuiTriggeredEvent(MgControlBase ctrl, int code, int line);
		void addGuiTriggeredEvent(MgControlBase ctrl, int code, int line, Modifiers modifiers);
		void addGuiTriggeredEvent(MgControlBase ctrl, int code, int line, object[] dotNetArgs, bool onMultiMark);
		void addGuiTriggeredEvent(MgControlBase ctrl, int code, int line, object[] dotNetArgs = null, RaisedBy raisedBy = RaisedBy.Unknown, bool onMultiMark = false);
		void addGuiTriggeredEvent(ITask task, int code);
		void addGuiTriggeredEvent(ITask task, int code, bool onMultiMark);
		void addGuiTriggeredEvent(ITask task, int code, RaisedBy raisedBy);
		void AddBrowserTextChangeEvent(int action , MgControlBase browserControl, string text);
		void AddColumnClickEvent(MgControlBase columnCtrl, int direction, string columnHeader);
		void AddColumnFilterEvent(MgControlBase columnCtrl, string columnHeader, int x, int y, int width, int height);
	}

}

namespace com.torrimex.unipaas.management.tasks
{
	public interface IFlowMonitorQueue
	{
		void addTaskCngMode(long contextID, char newTaskMode);
	}

	public interface IMGDataTable
	{
		ITask GetTaskByID(String id);
		ITask GetMainProgByCtlIdx(long contextID, int ctlIdx);
	}

}
