/*
 * WPF binding rule that accepts text only when it parses as an int within Min and Max, inclusive.
 * On failure it returns the localized out-of-range message.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
    internal class LegalRangeWPFValidationRule : ValidationRule
    {
        public int Min { get; set; }
        public int Max { get; set; }

        public override System.Windows.Controls.ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int intValue = 0;
            int parseResult;
            if (((string)value).Length > 0)
            {
                if (int.TryParse((string)value, out parseResult))
                {
                    intValue = parseResult;
                }
            }
            // Text that does not parse leaves intValue at 0. With Min 1 and Max 10, "abc" fails,
            // but with Min 0 it passes. Empty text always fails.
            if (String.IsNullOrEmpty((string)value) || intValue < Min || intValue > Max)
            {
                return new System.Windows.Controls.ValidationResult(false, String.Format(Properties.Resources.ErrorOutOfRange_s, Min, Max));
            }
            else
            {
                return new System.Windows.Controls.ValidationResult(true, null);
            }
        }
    }
}
