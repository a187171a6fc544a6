/*
 * Refuses conversion from every source type, so typed text never becomes a new property value.
 */
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
	class FieldRangeDisplayConverter:TypeConverter
	{
		public FieldRangeDisplayConverter()
		{ 
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return false;
		}
	}
}
