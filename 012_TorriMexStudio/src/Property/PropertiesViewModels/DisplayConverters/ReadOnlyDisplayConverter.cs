/*
 * Refuses conversion from any source type, so typed input never sets the value.
 */
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
	class ReadOnlyDisplayConverter:TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return false;
		}
	}
}
