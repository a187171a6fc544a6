/*
 * Step that selects a child control matching a predicate in the form designer found from the
 * preceding target. When the designer's root is a container control, the search runs in its zoomed
 * form if it has an ancestor form, and in its current editable form otherwise. After the
 * selection, pending dispatcher work at background priority is run once. The designer screen, not
 * the control, is returned.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Threading;
using log4net;
using TorriMex.Common.Utils;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Navigation {

	public class NavigateToControl : INavigation {

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private Predicate<ControlData> controlLookupPredicate;
		/// <summary>
		/// Guards against reentry: if pumping the dispatcher leads back into Execute on this
		/// instance, the nested call skips the pump.
		/// </summary>
		private AutoResetFlag ExecutingEventsDispatcherflag = new AutoResetFlag();

		public NavigateToControl(Predicate<ControlData> controlLookupPredicate) {
			this.controlLookupPredicate = controlLookupPredicate;
		}

		public object Execute(object precedingNavigationTarget) {
			FormDesignerScreen container = NavigationUtils.FindTargetElement<FormDesignerScreen>(precedingNavigationTarget);
			log.Debug("Searching for control on " + container);

			IDesignerComponent componentPeer = container.DesignerHost as IDesignerComponent;

			var container2 = container.DesignerHost.RootComponent as DesignerContainerControl;
			if (container2 != null) {
				componentPeer = container2.AncestorForm != null ? container2.ZoomedForm : container2.CurrentEditableForm;
			}

			IComponent control = ((DesignerContainerPeer)componentPeer.DesignerComponentPeer).FindChildControl(controlLookupPredicate);
			if (control == null) {
				// Aborting here stops the whole navigation path rather than only this step.
				throw new NavigationAbortException("Failed locating control using predicate: " + controlLookupPredicate);
			}

			container.SelectedComponents = new ArrayList() { control };

			if (!ExecutingEventsDispatcherflag.IsSet) {
				using (ExecutingEventsDispatcherflag.Set()) {
					NavigationPathFactory.package.ExecuteEventsInQueueOfDispatcher(DispatcherPriority.Background);
				}
			}

			return container;
		}
	}
}
