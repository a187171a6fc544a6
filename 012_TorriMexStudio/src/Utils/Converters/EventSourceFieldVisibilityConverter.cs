/*
 * Decides the visibility of an event source field from three bound values: the trigger type, a
 * single-record flag and a multi-record checkbox state.
 */
using com.torrimex.util;
using TorriMex.Studio.Program;
using System;
using System.Windows;
using System.Windows.Data;

namespace TorriMex.Studio.Utils.Converters
{
    public class EventSourceFieldVisibilityConverter : IMultiValueConverter
    {
        private const Visibility HiddenValue = Visibility.Collapsed;

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An unset first value means the binding has not resolved yet, so the field stays
            // collapsed and the other two values are never read.
            if (values[0] == DependencyProperty.UnsetValue)
                return Visibility.Collapsed;

            TriggerType triggerType = (TriggerType)values[0];
            if (triggerType == TriggerType.TYPE_SUBTASK || triggerType == TriggerType.TYPE_ONSCREEN ||
                triggerType == TriggerType.TYPE_ONPROGRAM || triggerType == TriggerType.TYPE_EVENT)
            {
                var isSingleRecord = (bool)values[1];
                var isMultiRecordChecked = (bool)values[2];

                // Example: a subtask trigger with isSingleRecord true and the box unchecked
                // collapses the field, while checking the box, or having isSingleRecord false,
                // makes it visible.
                if (isMultiRecordChecked || !isSingleRecord)
                    return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
