/*
 * Checks a time text against the exact pattern TimeTextBox.TimeFormats gives for the configured
 * format, and keeps the parsed value in lastTS for the caller.
 */
using System;
using TorriMex.Common.Controls.Input;

namespace Torrimex.iBolt.Common.TypeValidators
{
    public class TimeTypeValidator : IMagicTypeValidator
    {
        #region //Constructor
        public TimeTypeValidator(TimeTextBoxForamt timeFormat)
        {
            TimeFormat = timeFormat;
        }
        #endregion

        #region //Properties
        public TimeTextBoxForamt TimeFormat { get; private set; }
        #endregion

        #region //Public methods
        public System.TimeSpan lastTS { get; private set; } //the TimeTextBox use this

        public bool ValidateFormat(object value)
        {
            TimeSpan ts;
            // Parsing runs before the empty check, so lastTS is updated on every call; failed or
            // empty input leaves it at TimeSpan.Zero.
            bool parsed = TimeSpan.TryParseExact(value as string, TimeTextBox.TimeFormats[TimeFormat].TimeFormat, null, out ts);
            lastTS = ts;
            // Empty-time is OK
            if (string.IsNullOrEmpty(value as string))
            {
                return true;
            }
            return parsed;
        }
        #endregion
    }
}
