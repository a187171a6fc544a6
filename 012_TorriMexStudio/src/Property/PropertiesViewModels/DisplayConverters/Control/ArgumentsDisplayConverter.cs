/*
 * Shows an argument list in a property grid as its count only. An ArgumentList value becomes the
 * text from its CountToString, and anything else, null included, becomes "0".
 */
using System.ComponentModel;
using System.Globalization;
using System;

namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control
{
    internal class ArgumentsDisplayConverter : TypeConverter
    {
        /// <summary>
        /// Default amount of arguments - aligned with main program
        /// </summary>
        private static readonly int DEFAULT_ARGUMENT_COUNT = 0;
      
        #region Methods

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
        {
            // Every source type is refused, so text typed in the grid is never parsed back into an
            // argument list.
            return false;
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture,
                                         object value, Type destinationType)
        {
            return (value is Program.Arguments.ArgumentList) ? ((Program.Arguments.ArgumentList) value).CountToString() : DEFAULT_ARGUMENT_COUNT.ToString();
        }
        #endregion
    }
}
