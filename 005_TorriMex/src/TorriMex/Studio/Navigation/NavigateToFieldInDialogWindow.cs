/*
 * Navigation step that focuses a named control in the current dialog window. The element ID given
 * at construction is looked up in the presenter's ScreenFields map to get a control name, which
 * FindName resolves to the control. That control then becomes the focused element of the
 * presenter's focus scope. Any missing link cancels the navigation with an
 * OperationCanceledException.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using TorriMex.Common.Forms;
using log4net;
using System.Reflection;

namespace TorriMex.Studio.Navigation {
	/// <summary>
	/// Navigates to a control inside a dialog window based on element name. The EPF dialog windows implements {@link INavigationDialogWindow}
	/// which holds a dictionary that holds the elementId onto the UI element name property
	/// </summary>
	public class NavigateToFieldInDialogWindow : INavigation {
		private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		int elementId;		
		
		public NavigateToFieldInDialogWindow(int elementId) {
			this.elementId = elementId;
		}
		
		public object Execute(object precedingNavigationTarget) {
			return NavigateByElementId(precedingNavigationTarget);
		}

		object NavigateByElementId(object precedingNavigationTarget) {
			// The preceding target is ignored, because the dialog comes from DialogWindow.Current.
			Control dialogWindowControl = DialogWindow.Current.ContentProvider.ContentPresenter;
			DependencyObject scope = FocusManager.GetFocusScope(dialogWindowControl);
			INavigationDialogWindow navigationDialogWindowControl = dialogWindowControl as INavigationDialogWindow;
			if (!(dialogWindowControl is INavigationDialogWindow)) {
				throw new OperationCanceledException("The presenter "+ dialogWindowControl.GetType() +" is not implement interface INavigationDialogWindowIDs");
			}
			string elementName;
			if (!navigationDialogWindowControl.ScreenFields.TryGetValue(elementId, out elementName)) {
				throw new OperationCanceledException("The element ID "+elementId+" is not has element name on the current dialog window");
			}
			// FindName searches the presenter's name scope, and a found object that is not a
			// FrameworkElement makes this cast throw InvalidCastException.
			FrameworkElement targetElement = (FrameworkElement)dialogWindowControl.FindName(elementName);
			if (targetElement == null) {
				throw new OperationCanceledException("The element name "+elementId+" is not exists on the current dialog window");
			}
			// SetFocusedElement sets logical focus inside the scope, and the focused control is
			// returned as the next target.
			FocusManager.SetFocusedElement(scope, targetElement);
			log.Debug("Navigating to field in window dialog Named" + elementId);
			return targetElement;
		}
		
	}
}
