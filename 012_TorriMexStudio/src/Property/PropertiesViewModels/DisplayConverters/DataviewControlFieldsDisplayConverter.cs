/*
 * Shows a comma-separated field list as the number of its entries and refuses conversion from
 * other types; values that are not strings go to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
	class DataviewControlFieldsDisplayConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return false;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (!(value is string))
				return base.ConvertTo(context, culture, value, destinationType);

			string str = value as string;
			// Null or empty gives 0. Otherwise each comma adds one entry, empty pieces included:
			// "a,b" gives 2 and "a,,b" gives 3.
			string[] splittedStr = string.IsNullOrEmpty(str) ? new string[0] : str.Split(',');
			return splittedStr.Length.ToString();
		}
	}
}
