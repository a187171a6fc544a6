/*
 * Wraps a designer menu command so that running it executes a supplied ICommand and its enabled
 * state follows that command's CanExecute. The static handler given to the base only writes to the
 * console.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Input;

namespace TorriMex.Studio.Designer.Menu {
	internal class CopyMenuCommand : MenuCommandWrapper {
		ICommand command;

		public static void CopyEventHandler(object sender, EventArgs e) {
			Console.WriteLine("CopyEventHandler");
		}

		public CopyMenuCommand(MenuCommand orgCopyCommand, ICommand command)
			: base(orgCopyCommand, CopyEventHandler) {
			this.command = command;
		}

		public override void Invoke() {
			command.Execute(null);
		}

		public override void Invoke(Object arg)
		{
			Invoke();
		}

		public override bool Enabled {
			get {
				return command.CanExecute(null);
			}
			set {
				base.Enabled = value;
			}
		}

		public override int OleStatus {
			get {
				if (Enabled == false) {
					// When disabled, only the supported flag is reported, so the item stays listed
					// but inactive.
					return 1; //OLECMDF_SUPPORTED
				}
				return base.OleStatus;
			}
		}
	}
}
