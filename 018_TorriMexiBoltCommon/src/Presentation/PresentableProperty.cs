/*
 * Wraps a reflected property with what a presentation layer needs: display name, group, width
 * hint, sort order, and how its value is rendered. Most of these are worked out on first read from
 * attributes or resources, cached in fields, and can be overridden through setters. The matching
 * PropertyPresentationAttribute is chosen lazily for the presentation group given at construction.
 * GetValue passes the raw value through that attribute's converter, then through any converter
 * registered for the value's type.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Data;
using TorriMex.Common;
using TorriMex.Common.Utils;

namespace Torrimex.iBolt.Common.Presentation
{
	public class PresentableProperty : IPresentableProperty
	{
		readonly string presentationGroup;
		/// <summary>
		/// Resolved on first access and then reused; it holds null when the property has no
		/// attribute for this group.
		/// </summary>
		readonly Lazy<PropertyPresentationAttribute> presentableAttribute;

		/// <summary>
		/// Int32.MaxValue means "not set", which lets SortPriority fall back to the attribute's
		/// value.
		/// </summary>
		int sortPriority = Int32.MaxValue;
		string displayGroup;
		string displayName;
		FieldWidthHint? fieldWidthHint;
		/// <summary>
		/// Shared fallback for the display-name resource lookup when the instance has no
		/// ResourceManager of its own.
		/// </summary>
		public static ResourceManager DefaultResourceManager { get; set; }
		public PropertyInfo PresentedProperty { get { return this.Property; } }

		public FieldWidthHint AdvisedWidthHint
		{
			get
			{
				// With no attribute the hint is ExtendToMax. An attribute left at its own default
				// gives FitToContent instead.
				if (fieldWidthHint == null)
				{
					fieldWidthHint = PresentationAttribute != null ? PresentationAttribute.AdvisedWidthHint : FieldWidthHint.ExtendToMax;
				}
				return fieldWidthHint.Value;
			}
			set
			{
				fieldWidthHint = value;
			}
		}

		public string PresentationGroupIdentifier
		{

			get
			{
				// An empty string is cached when there is no PresentationGroupAttribute, so the
				// attribute lookup runs only once.
				if (displayGroup == null)
				{
					this.displayGroup = string.Empty;
					var groupAttr = (PresentationGroupAttribute)Attribute.GetCustomAttribute(this.Property, typeof(PresentationGroupAttribute));
					if (groupAttr != null)
					{
						this.displayGroup = groupAttr.Identifier;
					}
				}
				return this.displayGroup;
			}

		    set
		    {
		        displayGroup = value;
		    }
		}

		public string DisplayName
		{
			get
			{
				// Lookup order is DisplayNameAttribute, then a resource keyed by Name, then Name
				// itself. For example, with NameOverride "Qty" and a resource entry Qty=Quantity,
				// the result is "Quantity".
				if (displayName == null)
				{
					displayName = this.Name;

					var attrs = Property.GetCustomAttributes(typeof(DisplayNameAttribute), true);
					if (attrs.Length >= 1)
					{
						displayName = ((DisplayNameAttribute)attrs[0]).DisplayName;
					}
					else
					{
						var resMgr = ResourceManager ?? DefaultResourceManager;
						if (resMgr != null)
						{
							string resValue = resMgr.GetString(this.Name);
							// A missing or empty resource entry keeps Name.
							if (!string.IsNullOrEmpty(resValue))
							{
								displayName = resValue;
							}
						}
					}
				}
				return displayName;
			}

		    set
		    {
		        displayName = value;
		    }
		}

		


		public bool IsCollection
		{
			get
			{
				var propType = Property.PropertyType;
				// A converter on the attribute makes the property a plain value rather than a
				// collection. Non-generic enumerables such as arrays are not counted.
				return propType.IsGenericType && typeof(IEnumerable).IsAssignableFrom(propType) && (this.ValueConverter == null);
			}
		}

		public bool IsObject
		{
			get
			{
				var propType = Property.PropertyType;
				// Types with a converter, from an attribute or the known-types table, are rendered
				// as values, not as nested objects.
				if (PresentationTypeConverterAttribute.GetConverter(propType) != null)
				{
					return false;
				}
				// For example, string implements IEnumerable and so is not an object here, while a
				// class with no converter is.
				return !propType.IsPrimitive && !propType.IsEnum && !typeof(IEnumerable).IsAssignableFrom(propType) && (this.ValueConverter == null);
			}
		}

		public bool IsReference
		{
			get
			{
				var typeConverterAttribute = PresentationTypeConverterAttribute.GetTypeConverterAttribute(Property.PropertyType);
				return (typeConverterAttribute != null) && (typeConverterAttribute.IsReference);
			}
		}

		public string Name
		{
			get
			{
				// The override also serves as the resource key in DisplayName.
				if ((PresentationAttribute != null) && !string.IsNullOrEmpty(PresentationAttribute.NameOverride))
				{
					return PresentationAttribute.NameOverride;
				}
				return Property.Name;
			}
		}

		public string SubItemsPrefix
		{
			get
			{
				if ((PresentationAttribute != null) && !string.IsNullOrEmpty(PresentationAttribute.SubFieldsPrefix))
				{
					return PresentationAttribute.SubFieldsPrefix;
				}
				return null;
			}
		}

		public Type PropertyType { get { return Property.PropertyType; } }

		public ResourceManager ResourceManager { get; set; }

		public int SortPriority
		{
			get
			{
				// An explicitly set priority wins; the attribute's value is used only while the
				// field still holds Int32.MaxValue.
				if ((sortPriority == Int32.MaxValue) && (PresentationAttribute != null))
				{
					return PresentationAttribute.SortPriority;
				}
				return sortPriority;
			}
			set { sortPriority = value; }
		}

		PropertyPresentationAttribute PresentationAttribute
		{
			get { return this.presentableAttribute.Value; }
		}

		PropertyInfo Property { get; set; }

		IValueConverter ValueConverter
		{
			get
			{
				if (PresentationAttribute != null)
				{
					return PresentationAttribute.ValueConverter;
				}
				return null;
			}
		}

		public PresentableProperty(PropertyInfo property, string presentationGroup)
		{
			Property = property;
			this.presentationGroup = presentationGroup;
			presentableAttribute = new Lazy<PropertyPresentationAttribute>(GetPresentableAttribute);
		}

		/// <summary>
		/// For a generic property this is the first type argument; for example,
		/// Dictionary&lt;string,int&gt; gives string. A non-generic type gives object.
		/// </summary>
		public Type GetEnumerationType()
		{
			if (Property.PropertyType.IsGenericType)
			{
				return Property.PropertyType.GetGenericArguments()[0];
			}
			return typeof(object);
		}

		public virtual object GetValue(object fromObject, object[] indexes, PresentationContext context)
		{
			// Processing order: read the property, apply the attribute's ValueConverter with
			// string as the target, then, unless SuppressTypeConversion is set, apply a converter
			// found for the result's type.
			var rawValue = Property.GetValue(fromObject, indexes);

			if ((PresentationAttribute != null) && (PresentationAttribute.ValueConverter != null))
			{
				rawValue = PresentationAttribute.ValueConverter.Convert(rawValue, typeof(string), context, System.Globalization.CultureInfo.CurrentCulture);
			}

			// A null, including one produced by the attribute's converter, is returned before any
			// type converter runs.
			if (rawValue == null)
			{
				return null;
			}

			// The converter is looked up by the value's runtime type, not the property's declared
			// type.
			var type = rawValue.GetType();
			if ((PresentationAttribute == null) || !PresentationAttribute.SuppressTypeConversion)
			{
				var formatConverter = PresentationTypeConverterAttribute.GetConverter(type);

				if (formatConverter != null)
				{
					return formatConverter.Convert(rawValue, typeof(string), context, System.Globalization.CultureInfo.CurrentCulture);
				}
			}

			return rawValue;
		}

		PropertyPresentationAttribute GetPresentableAttribute()
		{
			// Inherited attributes are included. The first attribute in reflection order whose
			// group is null, or equal to this instance's group, is chosen; "*" gets no wildcard
			// treatment in this lookup.
			var attributes = Property.GetCustomAttributes(typeof(PropertyPresentationAttribute), true);

			if (attributes.IsArrayNullOrEmpty())
			{
				return null;
			}

			return (from attr in attributes.Cast<PropertyPresentationAttribute>() where ((attr.PresentationGroup == null) || attr.PresentationGroup.Equals(presentationGroup)) select attr).FirstOrDefault();
		}
	}
}
