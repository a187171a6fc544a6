/*
 * Menu command that hides the main window and asks the project manager to create a break of the
 * stored level and type on the task's logic, using the control name as the break text.
 */
using com.torrimex.util;
using TorriMex.Studio.Program;
using TorriMex.Studio.Project;
using System.ComponentModel.Design;

namespace TorriMex.Studio.Designer.Menu {
	internal class CreateBreakCommand : GoToBreakCommand {

		protected BrkLevel brkLevel;
		protected BrkType brkType;
		protected string text;

		public CreateBreakCommand(Task task, BrkLevel level, BrkType type, CommandID commandId, string controlName)
			: base(null, commandId, controlName) {
			this.brkLevel = level;
			this.brkType = type;
			this.task = task;
			this.text = controlName;
		}

		public override void Invoke() {
			MainWindowHelper.HideMainWindow();
			// The goto flag is true only when this command's ID is childGoto; the trailing null
			// and two zeros fill the slots a subclass uses for form and control Isns.
			ProjectManager.CreateBreakInvoke(task.Logic, this.brkLevel, this.brkType, text, this.CommandID.ID == PkgCmdIDList.childGoto, null, 0, 0);
		}

	}
}
