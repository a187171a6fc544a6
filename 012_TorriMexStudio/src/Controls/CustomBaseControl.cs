using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.Common.Controls;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Controls
{
	public abstract class CustomBaseControl : Control, IProvideEditablePropertyInfo, System.ComponentModel.INotifyPropertyChanged
	{
		private static log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Public Methods

		public abstract DependencyProperty GetEditableProperty();

		#endregion

		#region INotifyPropertyChanged Members

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged (string propName)
		{
			// Fire the event
			if (PropertyChanged != null)
			{
				PropertyChanged (this, new System.ComponentModel.PropertyChangedEventArgs (propName));
			}
		}

		#endregion

		#region event handlers

		protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
		{
			// Returns without calling the base handler when the template focus manager has already
			// moved focus.
			if (TemplateFocusManager.GetMoveFocusToInnerElement(this))
				// already moved focus from template
				return;

			log.LogMessage(log4net.Core.Level.Finer, "OnIsKeyboardFocusWithinChanged on {0} from {1} to {2}", this, e.OldValue, e.NewValue);
			base.OnIsKeyboardFocusWithinChanged(e);
			// isInFocusHandling stops re-entry, because Focus() on the inner element raises this
			// event again.
			if ((bool)e.NewValue && !isInFocusHandling) 
			{
				log.LogStackTrace(log4net.Core.Level.Finest);
				isInFocusHandling = true;
				//if focus moved into this control, move it into the template
				//we dont do it for focus moving our of the control since WPF takes care of
				//moving focus back into the control when off template controls are not focusable
				FrameworkElement newFocus = this.PredictFocus(FocusNavigationDirection.Right) as FrameworkElement;
				if (newFocus != null && newFocus.IsDescendantOf(this))
				{
					log.DebugFormat("Moving focus to inner element {0}", newFocus);
					bool res = newFocus.Focus();
					log.DebugFormat("Focus was {0} moved to inner element", res ? "successfully" : "not");
				}
				isInFocusHandling = false;
			}
		}

		private bool isInFocusHandling = false;
		#endregion
	}
}
