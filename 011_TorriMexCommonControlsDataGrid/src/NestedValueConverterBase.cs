using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace TorriMex.Common.Controls.DataGrid
{
    /// <summary>
    /// Converter that first runs InnerConverter, when there is one, and then turns its TIn result
    /// into a TOut. A result that is not a TIn gives UnsetValue.
    /// </summary>
    public abstract class NestedValueConverter<TIn, TOut> : IValueConverter
    {
        public IValueConverter InnerConverter { get; set; }

        protected abstract TOut Convert(TIn value);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object innerValue = InnerConverter != null ? InnerConverter.Convert(value, typeof(TIn), parameter, culture) : value;
            if (innerValue is TIn)
            {
                return Convert((TIn)innerValue);
            }
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
