using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Markup;
using com.torrimex.util;

namespace TorriMex.Studio.Utils
{
    /// <summary>Converts enum instances to their textual descriptions,
    /// according to the type's LocalizationEnumConverter or the special values'
    /// text you specify.</summary>
    /// <seealso cref="LocalizationEnumConverter" />
    public class EnumToStringConverter : IValueConverter
    {
        /// <summary>The underlying .NET enum type converter for the
        /// enum instances we're dealing with.</summary>
        private LocalizationEnumConverter converter;

        /// <summary>Special enum values' text.</summary>
        private Dictionary<object, string> specialTranslations;

        /// <summary>Initializes the converter for a certain enum type.</summary>
        /// <param name="type">The enum type to convert to/from.</param>
        public EnumToStringConverter(Type type)
        {
            // Special translations are checked before the localized text.
            converter = new LocalizationEnumConverter(type);
            specialTranslations = new Dictionary<object, string>();
        }

        /// <summary>Registers a certain enum value as a special case
        /// whose text should not be taken from the enum type's
        /// LocalizationEnumConverter.</summary>
        /// <param name="value">The special enum instance for which to
        /// display different text than its normal LocalizationEnumConverter
        /// one in the UI.</param>
        /// <param name="translation">The text to use for the special
        /// enum instance.</param>
        public void AddSpecialValueTranslation(object value, string translation)
        {
            // Registering the same value again replaces its earlier text.
            specialTranslations[value] = translation;
        }

        #region IValueConverter implementation

        /// <summary>Converts an enum instance to its textual form, based
        /// on the enum type's designated LocalizationEnumConverter.</summary>
        /// <param name="value">The enum instance to convert.</param>
        /// <returns>The text matching this enum instance.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws here, because a dictionary key cannot be null.
            if (specialTranslations.ContainsKey(value))
                return specialTranslations[value];
            return converter.ConvertToString(value);
        }

        /// <summary>We're a one-way converter.</summary>
        /// <returns>Always <c>null</c>.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
