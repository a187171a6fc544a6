/*
 * Hooks a DialogWindow so that its first Loaded event pulses the shared DialogCreatedSignal
 * monitor, which wakes one thread waiting on it; other targets are ignored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Forms;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Navigation {
	class CreateDialogSignalHook : HookBase {
		public static object DialogCreatedSignal = new object();

		protected override IDisposable AttachToTarget(object hookTarget) {
			DialogWindow dialog = hookTarget as DialogWindow;
			if (dialog != null) {
				dialog.Loaded += dialog_Loaded;
			}
			return new DisposalActionCaller(() => { });
		}

		void dialog_Loaded(object sender, RoutedEventArgs e) {
			((DialogWindow)sender).Loaded -= dialog_Loaded;
			// Monitor.Pulse needs the lock to be held, and a pulse sent while no thread is waiting
			// is lost.
			lock (DialogCreatedSignal) {
				System.Threading.Monitor.Pulse(DialogCreatedSignal);
			}
		}
	}
}
