/*
 * Reads a numeric picture of the form length.mantissa and returns the integer length, passing the
 * fractional part out as the mantissa length.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;

using TorriMex.Common.Utils;

using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.Utilities
{
    public static class MagicTypeUtilities
    {
        /// <summary>
        /// Returns the max length of the number part and outs the the length of the mantissa
        /// </summary>
        /// <param name="picture"></param>
        /// <param name="numOfMantissa"> out the the length of the mantissa</param>
        /// <returns></returns>
        public static int GetMaxLength(string picture, out int numOfMantissa)
        {
            numOfMantissa = 0;
            // More than one dot yields 0, with mantissa 0.
            string[] parts = picture.Split('.');
            if (parts.Count() > 2 || parts.Count() < 1)
            {
                return 0;
            }
            // No usable fraction: "12", "12." or "12.0" return 12 with mantissa 0, and an
            // unparsable integer part returns 0.
            if (parts.Count() == 1 || string.IsNullOrEmpty(parts[1]) || (parts[1].Trim() == "0"))
            {
                int intMaxLength = 0;
                int.TryParse(parts[0], out intMaxLength);
                return intMaxLength;
            }
            double intMaxLength1 = 0;
            // Round-tripping through double drops trailing zeros, so "10.20" is read as "10.2".
            double.TryParse(picture, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out intMaxLength1);
            string[] numberString = intMaxLength1.ToString(CultureInfo.InvariantCulture).Split('.');
            if (numberString.Count() > 2 || numberString.Count() < 1)
            {
                return 0;
            }
            int numOfNumbers = 0;
            int.TryParse(numberString[0], out numOfNumbers);
            if (numberString.Count() == 1)
            {
                return numOfNumbers;
            }
            // The fraction digits are taken as a number, not counted: "10.2" returns 10 with
            // mantissa 2.
            int.TryParse(numberString[1], out numOfMantissa);
            return numOfNumbers;

        }


    }
}
