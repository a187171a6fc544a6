/*
 * Command with a fixed variable-change command ID that creates a variable-change break at all
 * levels on the task's logic for the stored referenced key, then hands the new break Isn to
 * CreateEventArgument.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using com.torrimex.util;
using System.ComponentModel.Design;

namespace TorriMex.Studio.Designer.Menu {
	internal class CreateVariableChangeCommand : GoToBreakCommand {

		private ReferencedKey data;

		public CreateVariableChangeCommand(Task task, ReferencedKey data)
			: base(null, new CommandID(Guids.guidMagicStudioCmdSet, PkgCmdIDList.cmdidVariableChangetBrkPoint), null) {
			this.task = task;
			this.data = data;
		}

		public override void Invoke() {
			MainWindowHelper.HideMainWindow();
			// Empty text, a false goto flag and zero form and control Isns are passed; the result
			// is cast to int for breakIsn.
			breakIsn = (int)ProjectManager.CreateVariableChangeInvoke(task.Logic, BrkLevel.brkAll, BrkType.brkTypeVariableChange, string.Empty, false, data, 0, 0);
			StudioDllWrapper.Instance.CreateEventArgument(breakIsn);
		}

	}
}
