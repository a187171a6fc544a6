/*
 * Finds a value converter for a type. A PresentationTypeConverterAttribute on the type is checked
 * first, then a process-wide table filled by AddKnownTypeConverter. The attribute creates its
 * converter from a type at construction and can also mark the presented type as a reference
 * through IsReference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Torrimex.iBolt.Common.Presentation
{
	public class PresentationTypeConverterAttribute : PresentationAttributeBase
	{
		readonly IValueConverter converter;

		public PresentationTypeConverterAttribute(string presentationGroup, Type converterType)
			: base(presentationGroup)
		{
			// A type that does not implement IValueConverter leaves the converter null.
			// GetConverter then returns that null and does not consult the table.
			if (typeof(IValueConverter).IsAssignableFrom(converterType))
			{
				this.converter = (IValueConverter)Activator.CreateInstance(converterType);
			}
			this.IsReference = false;
		}

		public bool IsReference { get; set; }

		static Dictionary<Type, IValueConverter> knownTypesConverters = new Dictionary<Type, IValueConverter>();

		public static IValueConverter GetConverter(Type type)
		{
			var converterAttr = GetTypeConverterAttribute(type);
			if (converterAttr != null)
			{
				return converterAttr.converter;
			}
			
			IValueConverter converter;
			if (knownTypesConverters.TryGetValue(type, out converter))
			{
				return converter;
			}

			return null;
		}

		public static PresentationTypeConverterAttribute GetTypeConverterAttribute(Type type)
		{
			var attrs = type.GetCustomAttributes(typeof(PresentationTypeConverterAttribute), true);
			// The group is not checked; the first attribute in reflection order is used.
			if (attrs.Any())
			{
				return (PresentationTypeConverterAttribute)attrs[0];
			}
			return null;
		}

		public static void AddKnownTypeConverter(Type type, IValueConverter converter)
		{
			// The first registration for a type wins, and later ones are ignored.
			if(!knownTypesConverters.ContainsKey(type))
			knownTypesConverters.Add(type, converter);
		}
	}
}
