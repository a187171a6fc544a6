/*
 * Break-creation command tied to one control. It records the Isn of the control and of its parent
 * form, and sets the menu text from a resource followed by the trigger's description. After
 * creating the break, it passes the returned break Isn to CreateEventArgument on the studio DLL
 * wrapper.
 */
using System.ComponentModel.Design;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Project;
using TorriMex.Studio.Utils;
using com.torrimex.util;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Designer.Menu {

	internal class CreateEventHandlerBreakCommand : CreateBreakCommand {

		private int formIsn;
		private int controlIsn;

		public CreateEventHandlerBreakCommand(Task task, BrkLevel level, BrkType type, CommandID commandId, string controlName, ControlData control)
			: base(task, level, type, commandId, controlName) {
			this.formIsn = control.ParentForm.Isn; 
			this.controlIsn = control.Isn;
			TriggerClass sourceTrigger = control.PropList.Trigger as TriggerClass;
			Text = Resources.CreateHandlerforEvent_s;
			Text += sourceTrigger.GetTriggerDescription();
		}

		public override void Invoke() {
			// Unlike the base, the break is created before the window is hidden, and the result is
			// kept in breakIsn for the call below.
			breakIsn = (int)ProjectManager.CreateBreakInvoke(task.Logic, brkLevel, brkType, text, this.CommandID.ID == PkgCmdIDList.childGoto, null, formIsn, controlIsn);
			MainWindowHelper.HideMainWindow();

			StudioDllWrapper.Instance.CreateEventArgument(breakIsn);
		}
	}
}
