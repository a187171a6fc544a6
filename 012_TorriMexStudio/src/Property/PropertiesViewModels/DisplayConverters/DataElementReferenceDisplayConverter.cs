/*
 * Converts between a data element's display index, typed as text, and that element's key, using a
 * DataElementReference bound to the collection passed in. Text is parsed, range-checked and mapped
 * to the key, while forms, fields and expressions give their Isn directly. In the other direction
 * an int key is turned back into its display index as text.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Properties;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;
using System.Globalization;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
	class DataElementReferenceDisplayConverter : TypeConverter
	{
		public DataElementCollection dataElementCollection;

		public DataElementReferenceDisplayConverter(DataElementCollection collection)
		{
			dataElementCollection = collection;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string)
				|| sourceType == typeof(DisplayForm)
				|| sourceType == typeof(Fld)
				|| sourceType == typeof(Expression))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(int))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// A new reference is built on each call, so no state is kept between conversions; the
		/// range check reads MaxDisplayIndex from this same reference.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			DataElementReference res = new DataElementReference(dataElementCollection);
			if (value is string)
			{
				int displayIndex = 0;
				// Blank text leaves the index at 0, and any other text that is not an integer is
				// rejected as an invalid type.
				if (!String.IsNullOrWhiteSpace((String)value)
					&& !Int32.TryParse((String)value, out displayIndex))
				{
					throw new PropertyValidationException(StudioDllWrapper.MESSAGE_CODE.ErrorInvalidtype, Resources.Integer_s);
				}
				res.DisplayIndex = displayIndex;
				ErrorUtils.PropertyCheckRangeValidation(displayIndex, 0, res.MaxDisplayIndex, Resources.Expression_s.ToLower());

				return res.ReferencedElementKey;
			}

			if (value is DisplayForm || value is Fld || value is Expression)
				return ((ITableElement)value).Isn;
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// An int value is read as an element key and comes back as its display index in string
			// form; other values go to the base converter.
			if (value is int)
			{
				DataElementReference res = new DataElementReference(dataElementCollection);
				res.ReferencedElementKey = (int)value;

				return res.DisplayIndex.ToString();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
