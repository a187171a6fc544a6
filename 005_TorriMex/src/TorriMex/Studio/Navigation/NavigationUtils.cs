/*
 * Returns the container itself when it is of the requested visual type, or otherwise such an
 * element below it, and cancels the step when neither exists.
 */
using System;
using System.Windows;
using System.Windows.Media;
using TorriMex.Common.Controls;

namespace TorriMex.Studio.Navigation {
	public static class NavigationUtils {
		public static T FindTargetElement<T>(object container)
			where T : Visual {

			T result = container as T;
			if (result == null) {
				result = (container as FrameworkElement).GetVisualChild<T>();
				if (result == null) {
					throw new OperationCanceledException("Failed to locate element of type " + typeof(T).Name + " in container " + container);
				}
			}
			return result;
		}
	}
}
