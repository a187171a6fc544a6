/*
 * Base OLE menu command whose handler first runs the shared static BeforeInvoke hook, if set, and
 * then calls the sender's Invoke.
 */
using Microsoft.VisualStudio.Shell;
using System;
using System.ComponentModel.Design;

namespace TorriMex.Studio.Designer.Menu {

	public class MgOleMenuCommandBase : OleMenuCommand {

		/// <summary>
		/// Static, so one hook applies to every command of this type.
		/// </summary>
		public static Action BeforeInvoke = null;

		public static void GoToBreakEventHandler(object sender, EventArgs e) {
			if (BeforeInvoke != null) {
				BeforeInvoke();
			}
			((MenuCommand)sender).Invoke();
		}

		public MgOleMenuCommandBase(CommandID commandId) : base(GoToBreakEventHandler, commandId) {
		}
	}
}
