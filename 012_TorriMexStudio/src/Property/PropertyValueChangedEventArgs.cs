/*
 * Carries the numeric property id together with the new and old property objects, so that
 * PropertyChanged handlers can tell which property changed and compare both states. The three
 * constructors all lead to the int constructor.
 */
using System.ComponentModel;

namespace TorriMex.Studio.Property
{
	public class PropertyValueChangedEventArgs : PropertyChangedEventArgs
	{
		public int PropId { get; private set; }
		public PropType PropType {
			get {
				// Ids at or above the generic base are not PropType members, so they report None
				// instead of a meaningless enum cast.
				if (PropId >= PropertyBase.GENERIC_PROPERTY_BASE_ID)
					return PropType.None;
				return (PropType)PropId;
			}	
		}

		public PropertyBase OldValue { get; private set; }
		public PropertyBase NewValue { get; private set; }

		public PropertyValueChangedEventArgs(string propertyName, int propId, PropertyBase newValue, PropertyBase oldValue)
			: base(propertyName)
		{
			PropId = propId;			
			NewValue = newValue;
			OldValue = oldValue;
		}

		public PropertyValueChangedEventArgs(string propertyName, PropType propType, PropertyBase newValue, PropertyBase oldValue)
			: this(propertyName, (int)propType, newValue, oldValue)
		{
		}

		/// <summary>
		/// The object is unboxed with an int cast, so it must hold a boxed value that can be read
		/// as int, or InvalidCastException is thrown.
		/// </summary>
		public PropertyValueChangedEventArgs(string propertyName, object propId, PropertyBase newValue, PropertyBase oldValue)
			: this(propertyName, (int)propId, newValue, oldValue)
		{
		}
	}
}
