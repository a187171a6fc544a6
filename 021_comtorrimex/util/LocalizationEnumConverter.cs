using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace com.torrimex.util
{
    /// <summary>
    /// Converts enum values to the text they are shown with and back. A member's text is, in this
    /// order: the resource named by its <see cref="DisplayStringAttribute"/>, the attribute's Value,
    /// its DescriptionAttribute, the resource "&lt;member&gt;_s", and last its name. Given a partial
    /// list, only those values are offered as standard values.
    /// </summary>
    public class LocalizationEnumConverter : EnumConverter
    {
        private readonly IList partialList;

        public LocalizationEnumConverter(Type type)
            : base(type)
        {
        }

        public LocalizationEnumConverter(Type type, IList partialList)
            : base(type)
        {
            this.partialList = partialList;
        }

        /// <summary>The text value is shown with.</summary>
        public virtual String GetString(CultureInfo culture, object value)
        {
            if (value == null)
                return String.Empty;

            String name = Enum.GetName(EnumType, value);
            if (name == null)
                return value.ToString();

            FieldInfo field = EnumType.GetField(name, BindingFlags.Public | BindingFlags.Static);
            var displayString = (DisplayStringAttribute)Attribute.GetCustomAttribute(field, typeof(DisplayStringAttribute));
            if (displayString != null)
            {
                String text = MgResourceManager.GetString(displayString.ResourceKey, culture);
                if (text != null)
                    return text;
                if (displayString.Value != null)
                    return displayString.Value;
            }

            var description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            if (description != null && !String.IsNullOrEmpty(description.Description))
                return description.Description;

            return MgResourceManager.GetString(name + "_s", culture) ?? name;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(String) && value != null && value.GetType() == EnumType)
                return GetString(culture, value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>Finds the value whose text is the given string; else parses it as a name.</summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as String;
            if (text != null)
            {
                foreach (object enumValue in Enum.GetValues(EnumType))
                {
                    if (GetString(culture, enumValue) == text)
                        return enumValue;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (partialList != null)
                return new StandardValuesCollection(partialList);
            return base.GetStandardValues(context);
        }
    }
}
