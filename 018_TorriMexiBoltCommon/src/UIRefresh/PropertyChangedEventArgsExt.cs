using System.ComponentModel;

namespace Torrimex.iBolt.Common.UIRefresh
{
    public class PropertyChangedEventArgsExt : PropertyChangedEventArgs
    {
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }

        /// <summary>
        /// Set by the caller after construction; the constructor leaves it false.
        /// </summary>
        public bool IsSubType { get; set; } // this indicating when the change is on the Parents of types or the type it self

        /// <summary>
        /// Old and new values are fixed once built; only IsSubType can change later.
        /// </summary>
        public PropertyChangedEventArgsExt(string propertyName, object oldVal, object newVal)
           : base(propertyName)
        {
            OldValue = oldVal;
            NewValue = newVal;
        }
    }
}
