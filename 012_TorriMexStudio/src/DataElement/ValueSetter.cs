/*
 * Base for objects that report a value change in two ways: a ValueChangedEvent carrying the old
 * and new values, and a callback given only the new value.
 */
using System;
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.DataElement
{
	public class ValueChangedEventArgs : EventArgs
	{
		public ValueChangedEventArgs(object oldValue, object newValue)
		{
			OldValue = oldValue;
			NewValue = newValue;
		}

		public object OldValue { get; private set; }
		public object NewValue { get; private set; }

	}

	public class ValueSetter : ObservableObject
	{
		public event EventHandler<ValueChangedEventArgs> ValueChangedEvent;

        public Action<object> ValueSetterCallback { get; set; }
        public bool ignoreValueChanged { get; set; }

        protected void InvokeValueSetterCallback(object newValue)
        {
            if (ValueSetterCallback != null)
            {
                ValueSetterCallback(newValue);
            }
        }

		protected virtual void OnValueChanged(object oldValue, object newValue)
		{
			// ignoreValueChanged mutes only the event; InvokeValueSetterCallback ignores it and
			// still calls the callback.
			if (!ignoreValueChanged && ValueChangedEvent != null)
			{
				ValueChangedEvent(this, new ValueChangedEventArgs(oldValue, newValue));
			}
		}
	}
}
