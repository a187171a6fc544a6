/*
 * Checks that a numeric text has no more digits before or after the decimal separator than limits
 * taken from a picture string. The constructor gets both limits from
 * MagicTypeUtilities.GetMaxLength. ValidateFormat splits on the separator chosen by
 * DecimalSeperator, drops a leading minus and compares each part's length to its limit. Null,
 * empty or non-string values pass.
 */
using System;
using Torrimex.iBolt.Common.Utilities;
using Torrimex.iBolt.Common.Controls;
using System.Linq;
using System.Globalization;
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.TypeValidators
{
    public class NumericTypeValidator : IMagicTypeValidator
    {
        #region //Constructor
        public NumericTypeValidator(string picture, DecimalSeperatorsEnum decimalSeperator)
        {
            DecimalSeperator = decimalSeperator;
            int mantissaMaxLength;

            // The return value limits the part before the separator; the out value limits the part
            // after it.
            CharsMaxLength =  Torrimex.iBolt.Common.Utilities.MagicTypeUtilities.GetMaxLength(picture, out mantissaMaxLength);
            CharsMaxLength = CharsMaxLength;
            MantissaMaxLenght = mantissaMaxLength;
        }
        #endregion
        #region //Properties
        public DecimalSeperatorsEnum DecimalSeperator { get; private set; }
        public int MantissaMaxLenght { get; private set; }
        public int CharsMaxLength { get; private set; }
        #endregion
        #region //IMagicValidator interface implementation
        public bool ValidateFormat(object value)
        {
            string textToValidate = value as string;

          
            if (!string.IsNullOrEmpty(textToValidate))
            {
                string low = string.Empty;
                string high = string.Empty;
                int lowValue = 0;
                int highValue = 0;
                char decimalSeperator = SpecialDecimalTextBox.DecimalSeperators[DecimalSeperator];
                string[] seperatedVal = textToValidate.Split(decimalSeperator);
                low = seperatedVal[0];
                // The sign is stripped, so "-123" is measured as three characters.
                if (low.StartsWith("-"))
                {
                    low = low.Substring(1);
                }
                double lowNumber;
                // An integer part too long for int, such as "12345678901", fails int.TryParse and
                // would leave lowValue at zero, which skips the length check. If it parses as a
                // non-zero double, lowValue becomes 1 so the check applies.
                if (!int.TryParse(low, out lowValue) && double.TryParse(low, NumberStyles.Integer, CultureInfo.InvariantCulture, out lowNumber) && lowNumber != 0)
                {
                    lowValue = 1;
                }
                // With more than one separator the text splits into three or more parts, and only
                // the integer part is checked.
                if (seperatedVal.Count() == 2)
                {
                    high = seperatedVal[1];
                    int.TryParse(high, out highValue);
                }
                // Parts that parse to zero or are not numbers skip the length check, so "000000" passes
                // whatever the limit.
                if (low.Length > CharsMaxLength && lowValue!=0)
                {
                    return false;
                }

                if (high.Length > MantissaMaxLenght && highValue!=0)
                {
                    return false;
                }

            }
            return true;
        }
        #endregion
    }
}
