/*
 * Connects one task's action queries and paste-enable updates to RTEmanager.CoreExecutor. Action
 * state is kept in the core, not here, and calls are keyed by the owning task's ContextID.
 */
using com.torrimex.rte.tasks;
using com.torrimex.unipaas;
using com.torrimex.unipaas.management.events;
using com.torrimex.unipaas.management.gui;

namespace com.torrimex.rte.events
{
	class ActionManager : IActionManager
	{
		/// <summary>
		/// The task passed to the constructor; its ContextID picks the core context for isEnabled
		/// and checkPasteEnable.
		/// </summary>
		private Task _task;

		internal ActionManager(Task task)
		{
			_task = task;
		}

		public void enable(int act, bool enable)
		{
			RTEmanager.CoreExecutor.WriteWarningToLog(Manager.GetCurrentContextID(), "enable: //TODO: re-implement this stub");
		}

		public bool isEnabled(int act)
		{
			// Uses the owning task's context rather than Manager.GetCurrentContextID(), so the
			// answer is for this task even when another context is current.
			return RTEmanager.CoreExecutor.IsEnabled(_task.ContextID, act);
		}

		public int getActCount(int act)
		{
			RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID(), "getActCount: //TODO: re-implement this stub");
			return 0;
		}

		public void enableList(int[] act, bool enable, bool onlyIfChanged)
		{
			RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID(), "enableList: //TODO: re-implement this stub");
		}

		public void enableEditingActions(bool enable)
		{
			RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID(), "enableEditingActions: //TODO: re-implement this stub");
		}

		public void enableMLEActions(bool enable)
		{
			RTEmanager.CoreExecutor.WriteWarningToLog(Manager.GetCurrentContextID(), "enableMLEActions: //TODO: re-implement this stub");
		}

		public void enableRichEditActions(bool enable)
		{
			RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID(), "enableRichEditActions: //TODO: re-implement this stub");
		}

		public void enableTreeActions(bool enable)
		{
			RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID(), "enableTreeActions" +
				"//TODO: re-implement this stub");
		}

		public void enableNavigationActions(bool enable)
		{
			RTEmanager.CoreExecutor.WriteExceptionToLog(Manager.GetCurrentContextID(), "enableNavigationActions: //TODO: re-implement this stub");
		}

		public void checkPasteEnable(MgControlBase ctrl)
		{
			bool enablePaste = false;

			// Paste is enabled only when all four hold: the control exists, is a text or tree
			// edit, is modifiable, and the clipboard read is non-null.
			if (ctrl != null && ctrl.isTextOrTreeEdit() && ctrl.isModifiable() && Manager.ClipboardRead() != null)
				enablePaste = true;
			if (ctrl != null)
				RTEmanager.CoreExecutor.EnablePaste(_task.ContextID, ctrl.getForm().getTask().getTaskTag(), ctrl.getDitIdx(), enablePaste);
			else
				RTEmanager.CoreExecutor.EnablePaste(_task.ContextID, null, -1, enablePaste);
		}
	}
}
