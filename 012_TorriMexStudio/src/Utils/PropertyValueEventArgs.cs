using System;
using System.ComponentModel;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// A property change that also carries the old and the new value. Built from a sender, it
    /// asks the views to redraw that element only (RefreshGuiOnly), and names no property.
    /// </summary>
    public class PropertyValueEventArgs : PropertyChangedEventArgs
    {
        public PropertyValueEventArgs(String propertyName, Object newValue, Object oldValue)
            : base(propertyName)
        {
            NewValue = newValue;
            OldValue = oldValue;
        }

        public PropertyValueEventArgs(Object sender, bool refreshGuiOnly)
            : base(String.Empty)
        {
            Sender = sender;
            RefreshGuiOnly = refreshGuiOnly;
        }

        public Object NewValue { get; private set; }
        public Object OldValue { get; private set; }
        public Object Sender { get; private set; }
        public bool RefreshGuiOnly { get; private set; }
    }
}
