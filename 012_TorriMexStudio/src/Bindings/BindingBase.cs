using System;
using System.ComponentModel;

namespace TorriMex.Studio.Bindings {
	/// <summary>
	/// Base for bindings that read and write one property value; weak events avoid keeping
	/// listeners alive.
	/// </summary>
	public abstract class BindingBase : System.Windows.IWeakEventListener {
		/// <summary>
		/// A new property value is set.
		/// </summary>
		/// <param name="newValue">The new value.</param>
		public abstract void SetValue(object newValue);

		/// <summary>
		/// Get the value of the property.
		/// </summary>
		/// <returns>The value of the property.</returns>
		public abstract object GetValue();

		private void BindingBase_PropertyChanged(object sender, PropertyChangedEventArgs e) {
		}

		/// <summary>
		/// Assumes every weak event delivered is a property change; any other EventArgs throws
		/// InvalidCastException.
		/// </summary>
		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
			BindingBase_PropertyChanged(sender, (System.ComponentModel.PropertyChangedEventArgs)e);
			return true;
		}
	}
}
