/*
 * Navigation step that signals the AutoResetEvent given at construction, which releases one
 * waiting thread, and returns null as the next target.
 */
using System.Threading;

namespace TorriMex.Studio.Navigation {
	class PulseOnObjectNavigation : INavigation {
		private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		AutoResetEvent obj;
		public PulseOnObjectNavigation(AutoResetEvent obj) {
			this.obj = obj;
		}
		public object Execute(object precedingNavigationTarget) {
			log.Debug("setting event");
			obj.Set();
			return null;
		}
	}
}
