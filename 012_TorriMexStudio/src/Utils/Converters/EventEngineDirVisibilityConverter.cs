/*
 * Shows an element only when the bound trigger type is an event engine call and collapses it
 * otherwise. Conversion is one-way only.
 */
using com.torrimex.util;
using System;
using System.Windows;
using System.Windows.Data;

namespace TorriMex.Studio.Utils.Converters
{
    class EventEngineDirVisibilityConverter : IValueConverter
    {
        private const Visibility HiddenValue = Visibility.Collapsed;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An unresolved binding delivers UnsetValue, which is mapped to Collapsed before the
            // cast to TriggerType can run.
            if (value == DependencyProperty.UnsetValue)
                return Visibility.Collapsed;

            TriggerType triggerType = (TriggerType)value;
            if (triggerType == TriggerType.TYPE_EVENT_ENGINE_CALL)
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
