/*
 * Refuses conversion to and from every type, so the grid can neither parse typed text nor format
 * the value through this converter.
 */
using System;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
	class MergeDataDisplayConverter : TypeConverter
	{
		private MagicPropListBase list;

		public MergeDataDisplayConverter(MagicPropListBase container)
		{
			list = container;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
            return false;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
            return false;
		}
	}
}
