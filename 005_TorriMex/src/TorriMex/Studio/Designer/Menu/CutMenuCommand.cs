/*
 * Cut counterpart of the copy wrapper: the menu item runs a supplied ICommand, is enabled by its
 * CanExecute, and when disabled reports only the supported status flag.
 */
using System;
using System.Windows.Input;
using System.ComponentModel.Design;

namespace TorriMex.Studio.Designer.Menu {
	internal class CutMenuCommand : MenuCommandWrapper {
		ICommand command;

		public static void CutEventHandler(object sender, EventArgs e) {
			Console.WriteLine("CutEventHandler");
		}

		/// <summary>
		/// This overload does not store hostSurface and leaves command unassigned.
		/// </summary>
		public CutMenuCommand(MenuCommand command, HostSurface hostSurface)
			: base(command, CutEventHandler) {
		}

		public CutMenuCommand(MenuCommand orgCopyCommand, ICommand command)
			: base(orgCopyCommand, CutEventHandler) {
			this.command = command;
		}

		public override void Invoke() {
			command.Execute(null);
		}

		/// <summary>
		/// The argument is ignored; both overloads run the same command.
		/// </summary>
		public override void Invoke(Object arg) {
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
					return 1; //OLECMDF_SUPPORTED
				}
				return base.OleStatus;
			}
		}
	}
}
