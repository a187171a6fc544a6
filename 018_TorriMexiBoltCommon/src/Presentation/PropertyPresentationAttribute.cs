/*
 * Per-property presentation settings: width hint, sort priority, name override, sub-field prefix
 * and an optional value converter. The constructor defaults are FitToContent, Int32.MaxValue
 * meaning no priority, and type conversion enabled. A null group makes the attribute apply to
 * every group in PresentableProperty's lookup.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Data;
using TorriMex.Common;


namespace Torrimex.iBolt.Common.Presentation
{
	public class PropertyPresentationAttribute : PresentationAttributeBase
	{
		public static Comparison<PropertyInfo> comparison { get; set; }

		public FieldWidthHint AdvisedWidthHint { get; set; }

		public int SortPriority { get; set; }

		public IValueConverter ValueConverter { get; private set; }

		public string NameOverride { get; set; }

		public bool SuppressTypeConversion { get; set; }
		
		public Type ValueConverterType
		{
			get
			{
				return this.ValueConverter == null ? null : this.ValueConverter.GetType();
			}
			set
			{
				// A type that does not implement IValueConverter is ignored, and any converter
				// already set stays in place.
				if (typeof(IValueConverter).IsAssignableFrom(value))
				{
					this.ValueConverter = (IValueConverter)Activator.CreateInstance(value);
				}
			}
		}

		public string SubFieldsPrefix { get; set; }

		public PropertyPresentationAttribute(string presentationGroup = null) : base(presentationGroup)
		{
			this.AdvisedWidthHint = FieldWidthHint.FitToContent;
			this.SortPriority = Int32.MaxValue;
			this.SuppressTypeConversion = false;
		}

		/// <summary>
		/// A null group on the other attribute matches only a null group.
		/// </summary>
		public override bool Match(object obj)
		{
			var tobj = obj as PropertyPresentationAttribute;
			if (tobj == null)
				return false;
			// For example, with this group "grid", another attribute with "*" matches but one with
			// "list" does not. A "*" on this instance does not match other groups.
			return "*".Equals(tobj.PresentationGroup) || string.Equals(tobj.PresentationGroup, this.PresentationGroup);
		}
	}
}
