/*
 * OperationCanceledException subtype that only forwards its message to the base class.
 */
using System;

namespace TorriMex.Studio.Navigation {
	public class NavigationAbortException : OperationCanceledException {
		public NavigationAbortException(String message)
			: base(message) {
		}
	}
}
