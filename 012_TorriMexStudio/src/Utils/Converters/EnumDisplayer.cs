/*
 * Value converter that shows enum values as localized strings and maps them back. On first use,
 * DisplayNames builds a value-to-string and a string-to-value dictionary from the public static
 * fields of Type, keeping only values listed in InitValues when it is set, and returns the strings
 * sorted. Convert reads DisplayNames first so the dictionaries exist, while ConvertBack relies on
 * an earlier Convert or DisplayNames call having built them. Type must be set before either is
 * used, and the cache is not rebuilt if Type or InitValues change later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property;
using com.torrimex.util;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Collections;

namespace TorriMex.Studio.Utils.Converters
{
    public class EnumDisplayer: System.Windows.Data.IValueConverter 
    {
        Type type;

        IDictionary displayValues;

        IDictionary reverseValues;

        ReadOnlyCollection<string> displayNames;

        public Type Type
        {
            get
            {
                return type;
            }
            set
            {
                // Non-enum types are rejected because DisplayNames reads the type's enum fields.
                if (!value.IsEnum)
                {
                    throw new ArgumentException("Parameter is not an Enumerated type", "value");
                }
                type = value;
            }
        }

        //Values to explicitly initialize. If not initialized, all values will return strings.
        public Array InitValues { get; set; }

        private bool ShouldDisplay(object value)
        {
            // A null InitValues shows every value. Otherwise a value is shown only if some element
            // Equals it, which for boxed enums also requires the same enum type.
            if (InitValues == null)
                return true;
            foreach(object obj in InitValues)
                if (obj.Equals(value))
                    return true;

            return false;
        }

        public ReadOnlyCollection<string> DisplayNames
        {
            get
            {
                if (displayNames == null)
                {

                    // The dictionary type is built at run time so its keys are typed as this enum.
                    Type dictionryType = typeof(Dictionary<,>).GetGenericTypeDefinition().MakeGenericType(new Type[] { this.Type, typeof(string) });
                    displayValues = (IDictionary)Activator.CreateInstance(dictionryType);

                    reverseValues = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).GetGenericTypeDefinition().MakeGenericType(new Type[] { typeof(string), this.Type }));


                    FieldInfo[] values = type.GetFields(BindingFlags.Static | BindingFlags.Public);

                    type.MakeArrayType();
                    foreach (FieldInfo fi in values)
                    {
                         object value = fi.GetValue(null);

                         if (ShouldDisplay(value))
                         {
                             string displayValue = Localization.GetLocalizedDescription(fi, value);
                            // Fields without a localized description are left out entirely. Each
                            // value and each description must be distinct, because Dictionary.Add
                            // throws on a duplicate key.
                            if (displayValue != null)
                            {
                                displayValues.Add(value, displayValue);

                                reverseValues.Add(displayValue, value);
                            }
                         }

                    }
                    List<string> ToSortList = new List<string>(displayValues.Values.Cast<string>());
                    // Sorted with the default string comparison, so names come out alphabetically
                    // rather than in enum order.
                    ToSortList.Sort();
                    displayNames = ToSortList.AsReadOnly(); 
                }

                return displayNames;
            }
        }

        private string GetDisplayStringValue(DisplayStringAttribute[] attributes)
        {

            // Returns null when there are no attributes. Otherwise it returns the resource string
            // when the first attribute names a ResourceKey, and that attribute's literal Value
            // when it does not.
            if (attributes == null || attributes.Length == 0)
            {
                return null;
            }

            DisplayStringAttribute dsa = attributes[0];

            if (!string.IsNullOrEmpty(dsa.ResourceKey))
            {
                return (string)TorriMex.Studio.Properties.Resources.ResourceManager.GetObject(dsa.ResourceKey);
            }

            return dsa.Value;
        }


        #region IValueConverter Members

        object IValueConverter.Convert(object value,
                                    System.Type targetType,
                                    object parameter,
                                    System.Globalization.CultureInfo culture)
        {
            ReadOnlyCollection<string> res = DisplayNames;
            // The non-generic indexer of Dictionary returns null for a value that is missing or
            // was filtered out by InitValues, rather than throwing.
            return displayValues[value];
        }

        object IValueConverter.ConvertBack(object value,
                                        System.Type targetType,
                                        object parameter,
                                        System.Globalization.CultureInfo culture)
        {
            // Returning DependencyProperty.UnsetValue from ConvertBack tells the binding to leave
            // the source unchanged.
            if (value == null)
                return DependencyProperty.UnsetValue;

            return reverseValues[value];
        }

        #endregion // IValueConverter
    }
}
