/*
 * Reflection helpers that turn enum values into display text. GetEnumDescription reads
 * DescriptionAttribute and falls back to the member name. GetXmlEnumAttributeValueFromEnum reads
 * the XmlEnumAttribute name. GetEnumContainers pairs every value that passes an optional filter
 * with its description, and GetEnumDescriptions reduces those pairs to the text alone.
 */
namespace Torrimex.iBolt.Common.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using System.ComponentModel;

    public static class EnumHelper
    {
        public static string GetEnumDescription(Enum value)
        {
            // The field is found by the value's ToString name. A value that is not one named
            // member, such as an undefined number or a combined flags value, finds no field, so fi
            // is null and the next call throws.
            var fi = value.GetType().GetField(value.ToString());

            var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length > 0)
                return attributes[0].Description;

            return value.ToString();
        }

        /// <summary>
        /// Unlike GetEnumDescription, every miss returns an empty string rather than the member
        /// name: a non-enum TEnum, an unknown member, or a member with no XmlEnumAttribute.
        /// </summary>
        public static string GetXmlEnumAttributeValueFromEnum<TEnum>(this TEnum value)
            where TEnum : struct, IConvertible
        {
            Type type = typeof(TEnum);
            if (!type.IsEnum)
                return string.Empty;

            // Find the member from the given enum.
            var member = type.GetMember(value.ToString()).FirstOrDefault();
            if (member == null)
                return string.Empty;

            var attributes = member.GetCustomAttributes(false).OfType<XmlEnumAttribute>();
            XmlEnumAttribute attribute = attributes.FirstOrDefault();

            return attribute == null ? string.Empty : attribute.Name;
        }

        public static IEnumerable<EnumContainer> GetEnumContainers(Type enumType, Predicate<object> predicate = null)
        {
            // Values come in Enum.GetValues order. The predicate receives each one boxed, and a
            // null predicate keeps every value.
            var values = Enum.GetValues(enumType).Cast<Enum>();
            var result = new List<EnumContainer>();
            for (var i = 0; i < values.Count(); i++)
            {
                if (predicate == null || predicate(values.ElementAt(i)))
                {
                    var description = GetEnumDescription(values.ElementAt(i));
                    result.Add(new EnumContainer(enumType, values.ElementAt(i), description));
                }
            }
            // The list is filled eagerly, so the predicate runs during this call and not when the
            // caller enumerates the result.
            return result;
        }

        public static IEnumerable<string> GetEnumDescriptions(Type enumType, Predicate<object> predicate = null)
        {
            return GetEnumContainers(enumType, predicate).Select(c=> c.Description);
        }
    }

    public class EnumContainer
    {

        public EnumContainer(Type enumType, Enum value, string description)
        {
            this.EnumType = enumType;
            this.Value = value;
            this.Description = description;
        }

        public Type EnumType { get; set; }
        public Enum Value { get; set; }
        public string Description { get; set; }
    }
}
