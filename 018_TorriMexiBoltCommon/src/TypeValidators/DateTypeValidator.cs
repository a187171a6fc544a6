/*
 * Checks that a text date fits the configured MagicDateFormatType and names a real calendar day,
 * and pads one-digit day and month parts. ValidateFormat first checks the shape (three
 * slash-separated parts of fixed widths) and accepts an all-zero date. It then reads day, month
 * and year at fixed character positions and passes them to CheckDaysInMonth. CorrectFormat works
 * on the text alone and ignores DateFormat.
 */
using System.Globalization;
using System.Linq;
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.TypeValidators
{
    public class DateTypeValidator : IMagicTypeValidator
    {
        #region //Constructor
        public DateTypeValidator(MagicDateFormatType dateFormat)
        {
            DateFormat = dateFormat;
        }
        #endregion

        #region //Properties
        public MagicDateFormatType DateFormat { get; private set; }
        #endregion

        #region //Public methods
        public bool ValidateFormat(object value)
        {
            // A null, empty or non-string value counts as valid.
            string stringValue = value as string;

            if (string.IsNullOrEmpty(stringValue))
            {
                return true;
            }

            string[] components = stringValue.Split('/');
            if (components.Count() != 3)
            {
                return false;
            }

            // The default shape is 2/2/4 digits, e.g. "31/12/2024"; Scandinavian and Japnees may
            // instead use 4/2/2, e.g. "2024/12/31". Any other widths fail.
            if (components[0].Length != 2 || components[1].Length != 2 || components[2].Length != 4)
            {
                if (DateFormat != MagicDateFormatType.Scandinavian && DateFormat != MagicDateFormatType.Japnees)
                {
                    return false;
                }

                if (components[0].Length != 4 || components[1].Length != 2 || components[2].Length != 2)
                {
                    return false;
                }

            }

            // An all-zero date is accepted as an empty date: "00/00/0000" for the day-first and
            // month-first formats, "0000/00/00" for the year-first ones.
            if (components[0] == "00" && components[1] == "00" && components[2] == "0000")
            {
                if (DateFormat != MagicDateFormatType.Scandinavian && DateFormat != MagicDateFormatType.Japnees)
                {
                    return true;
                }
            }
            else if (DateFormat == MagicDateFormatType.Scandinavian || DateFormat == MagicDateFormatType.Japnees)
            {
                if (components[0] == "0000" && components[1] == "00" && components[2] == "00")
                {
                    return true;
                }
            }

            bool retVal = true;
            int dd = 0;
            int mm = 0;
            int yyyy = 0;

            // Offsets index the whole string. American reads month at 0, day at 3 and year at 6;
            // European and Buddhist swap day and month; Scandinavian and Japnees read year at 0,
            // month at 5 and day at 8. Each &= still runs its parse after an earlier failure.
            switch (DateFormat)
            {
                case MagicDateFormatType.American:
                    retVal &= int.TryParse(stringValue.Substring(3, 2), NumberStyles.Integer, CultureInfo.InvariantCulture, out dd) && (dd > 0 && dd < 32);
                    retVal &= int.TryParse(stringValue.Substring(0, 2), NumberStyles.Integer, CultureInfo.InvariantCulture, out mm) && (mm > 0 && mm < 13);
                    retVal &= int.TryParse(stringValue.Substring(6, 4), NumberStyles.Integer, CultureInfo.InvariantCulture, out yyyy) && (yyyy >= 0);
                    break;
                case MagicDateFormatType.European:
                case MagicDateFormatType.Buddhist:
                    retVal &= int.TryParse(stringValue.Substring(0, 2), NumberStyles.Integer, CultureInfo.InvariantCulture, out dd) && (dd > 0 && dd < 32);
                    retVal &= int.TryParse(stringValue.Substring(3, 2), NumberStyles.Integer, CultureInfo.InvariantCulture, out mm) && (mm > 0 && mm < 13);
                    retVal &= int.TryParse(stringValue.Substring(6, 4), NumberStyles.Integer, CultureInfo.InvariantCulture, out yyyy) && (yyyy >= 0);
                    break;
                case MagicDateFormatType.Scandinavian:
                case MagicDateFormatType.Japnees:
                    retVal &= int.TryParse(stringValue.Substring(8, 2), NumberStyles.Integer, CultureInfo.InvariantCulture, out dd) && (dd > 0 && dd < 32);
                    retVal &= int.TryParse(stringValue.Substring(5, 2), NumberStyles.Integer, CultureInfo.InvariantCulture, out mm) && (mm > 0 && mm < 13);
                    retVal &= int.TryParse(stringValue.Substring(0, 4), NumberStyles.Integer, CultureInfo.InvariantCulture, out yyyy) && (yyyy >= 0);
                    break;
                default:
                    retVal = false;
                    break;
            }
            // The && stops CheckDaysInMonth from running unless every part parsed in range, which
            // keeps its month index valid. European "29/02/2023" gets 28 days and fails;
            // "29/02/2024" gets 29 and passes.
            return retVal && CheckDaysInMonth(dd, mm, yyyy);
        }

        /// <summary>
        /// Pads the first two parts to two digits whatever the DateFormat and leaves the third as
        /// is, so "5/3/2024" becomes "05/03/2024". Empty text, or text without exactly three parts,
        /// is returned unchanged.
        /// </summary>
        public string CorrectFormat(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            string[] components = text.Split('/');
            if (components.Count() != 3)
            {
                return text;
            }

            string dd = components[0];
            string mm = components[1];
            string yyyy = components[2];
            

            if (dd.Length == 1)
            {
                dd = "0" + dd;
            }

            if (mm.Length == 1)
            {
                mm = "0" + mm;
            }

            return string.Format("{0}/{1}/{2}", dd, mm, yyyy);
        }
        #endregion

        #region //Private methods
        /// <summary>
        /// Non-leap day counts, January first; CheckDaysInMonth adds February's leap day.
        /// </summary>
        private static readonly int[] DaysInMonth = new int[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        private bool CheckDaysInMonth(int dd, int mm, int yyyy)
        {
            // mm is 1 to 12 here, since ValidateFormat calls this only after the month range check
            // passed.
            int days = DaysInMonth[mm-1];

            // check for leap-year:
            if ((yyyy % 4 == 0) && ((yyyy % 100 != 0) || (yyyy % 400 == 0)) && (mm == 2))
            {
                // Gregorian rule, used for every format including Buddhist: 2024 and 2000 are leap
                // years, 1900 is not.
                days++;
            }

            return dd <= days;
        }
        #endregion
    }
}
