/*
 * Serves as the base for converters that take a cell element and find the CellDataInfo stored in
 * the Tag of the element that FindLastElement returns. It then looks up the row item's validation
 * result for the cell's binding path, and subclasses turn that result into the value to show.
 */
using TorriMex.Common.Controls.DataGrid.DataGridValidation;
using TorriMex.Common.Utils;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace TorriMex.Common.Controls.DataGrid.Converters
{
    public abstract class ValidationResultConverter : MarkupExtension, IValueConverter
    {
        protected abstract object GetValue(ValidationResultPresenter result);

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var info = GetCellDataInfo(value);
                var validatableObject = (IExtendedValidatableObject)info?.Item;
                // A null info or item returns null without calling GetValue; a null result for the
                // path still reaches GetValue, which picks a default.
                if (validatableObject != null)
                {
                    return GetValue(validatableObject[info.BindingPath]);
                }
            }
            catch { }
            return null;
        }

        private CellDataInfo GetCellDataInfo(object value)
        {
            var frameworkElement = value as FrameworkElement;
            var parentCell = frameworkElement.FindLastElement<FrameworkElement>();
            var userData = parentCell.Tag;
            return (CellDataInfo)userData;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Display-only: nothing is pushed back to the source.
            return Binding.DoNothing;
        }
    }
}
