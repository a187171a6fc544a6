using System.Collections.Generic;
using System.Windows;

namespace TorriMex.Common.Controls.Input
{
    /// <summary>
    /// The time formats of TimeTextBox.
    /// </summary>
    public enum TimeTextBoxForamt
    {
        HoursMinutes,
        HoursMinutesSeconds,
    }

    /// <summary>
    /// A time format (for TimeSpan parsing and formatting) and the input mask that fits it.
    /// </summary>
    public class TimeFormatToMaskConversion
    {
        public TimeFormatToMaskConversion(string timeFormat, string inputMask)
        {
            TimeFormat = timeFormat;
            InputMask = inputMask;
        }

        public string TimeFormat { get; private set; }

        public string InputMask { get; private set; }
    }

    /// <summary>
    /// Masked text box for a time of day; TimeFormat chooses the mask.
    /// </summary>
    public class TimeTextBox : MaskedTextBox
    {
        public static readonly Dictionary<TimeTextBoxForamt, TimeFormatToMaskConversion> TimeFormats = new Dictionary<TimeTextBoxForamt, TimeFormatToMaskConversion>()
        {
            { TimeTextBoxForamt.HoursMinutes, new TimeFormatToMaskConversion(@"hh\:mm", "00:00") },
            { TimeTextBoxForamt.HoursMinutesSeconds, new TimeFormatToMaskConversion(@"hh\:mm\:ss", "00:00:00") },
        };

        public static readonly DependencyProperty TimeFormatProperty = DependencyProperty.Register("TimeFormat", typeof(TimeTextBoxForamt), typeof(TimeTextBox), new UIPropertyMetadata(default(TimeTextBoxForamt), OnTimeFormatChanged));

        static TimeTextBox()
        {
            OverrideMask<TimeTextBox>(TimeFormats[default(TimeTextBoxForamt)].InputMask);
        }

        public TimeTextBoxForamt TimeFormat
        {
            get { return (TimeTextBoxForamt)GetValue(TimeFormatProperty); }
            set { SetValue(TimeFormatProperty, value); }
        }

        private static void OnTimeFormatChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((TimeTextBox)obj).SetValue(MaskProperty, TimeFormats[(TimeTextBoxForamt)args.NewValue].InputMask);
        }
    }
}
