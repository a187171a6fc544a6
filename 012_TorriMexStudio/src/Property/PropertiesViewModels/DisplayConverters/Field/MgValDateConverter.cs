/*
 * Converts between "dd/mm/yyyy" text and a day count stored in a numeric MgVal's double slot. Day
 * 1 is 01/01/0001 in the proleptic Gregorian calendar. DateToNumber splits the year into 400-,
 * 100- and 4-year blocks and adds the day of year. NumberToDate reverses the same block
 * arithmetic. Unparsable text yields 0, and 0 or less displays as null.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field
{
    internal class MgValDateConverter : MgValConverter
    {
        private const int DAYS_IN_MONTH = 31;
        private const int DAYS_IN_YEAR = 365;
        private const int DAYS_IN_FOUR_YEARS = 1461;//365 * 4 + 1;
        /// <summary>
        /// 36524 is four 1461-day blocks less one, because a century year divisible only by 100 is
        /// not leap.
        /// </summary>
        private const int DAYS_IN_CENTURY = 36524;
        /// <summary>
        /// 146097 is four centuries plus the one extra leap day of the year divisible by 400.
        /// </summary>
        private const int DAYS_IN_FOUR_CENTURIES = 146097;
        /// <summary>
        /// Cumulative non-leap days before each month; index m is the days before month m+1, and
        /// entry 12 is the whole year.
        /// </summary>
        private static int[] date_day_tab = {0,
            DAYS_IN_MONTH, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334,
            DAYS_IN_YEAR};

        public MgValDateConverter() : base(com.torrimex.util.ValType.NUMERIC)
        {
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
                    System.Globalization.CultureInfo culture, object value)
        {
            TorriMex.Studio.Utils.MgVal dateValue = new
                TorriMex.Studio.Utils.MgVal(com.torrimex.util.ValType.NUMERIC);
            // Stays 0 when the text lacks three parts or any parse throws, since the catch
            // swallows the error.
            dateValue.DoubleVal = 0;
            try
            {
                // Parts are read in day, month, year order.
                string[] dateParts = ((string)value).Split('/');
                if (dateParts.Length == 3)
                {
                    // Over-long parts are cut, so "123/4/20001" reads as day 12, month 4, year
                    // 2000.
                    if (dateParts[0].Length > 2) dateParts[0] = dateParts[0].Substring(0, 2);
                    if (dateParts[1].Length > 2) dateParts[1] = dateParts[1].Substring(0, 2);
                    if (dateParts[2].Length > 4) dateParts[2] = dateParts[2].Substring(0, 4);
                    int day = int.Parse(dateParts[0]);
                    int month = int.Parse(dateParts[1]);
                    int year = int.Parse(dateParts[2]);
                    // The day-of-year argument is ignored here because usedoy is false.
                    dateValue.DoubleVal = DateToNumber(year, month, day, 1, false);
                }
            }
            catch
            {
            };
            return dateValue;
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
                                         System.Globalization.CultureInfo culture, object value,
                                         System.Type destinationType)
        {
            double dateVal = ((TorriMex.Studio.Utils.MgVal)value).DoubleVal;
            // The double is truncated to an int day number before formatting.
            return NumberToDate((int)dateVal);
        }

        private int DateToNumber(int year, int month, int day, int doy, bool usedoy)
        {
            int century, fourthcentury, fourthyears;
            // Leap status is taken from the real year, before the decrement below.
            bool leap = (year % 4 == 0 && (year % 100 != 0 || year % 400 == 0));

            if (usedoy)
            {
                if (doy == 0)
                    return 0;
                if (doy > 366)
                    return 1000000000;
                if ((!leap) && (doy > DAYS_IN_YEAR))
                    return 1000000000;
            }
            else
            {
                // An all-zero date maps to 0, the empty date.
                if (day == 0 && month == 0 && year == 0)
                    return 0;
                // Zero parts or months above 12 give the 1000000000 marker instead of a day count.
                if (day == 0 || month == 0 || year == 0 || month > 12)
                    return 1000000000;
            }
            // Counts completed years, so year 1 contributes no full blocks.
            year--;
            fourthcentury = year / 400;
            year -= fourthcentury * 400;
            century = year / 100;
            year -= century * 100;
            fourthyears = year / 4;
            year -= fourthyears * 4;
            if (!usedoy)
            {
                int min = date_day_tab[month - 1];
                int max = date_day_tab[month];
                // In leap years February gains a day, and months after it start one day later.
                if (leap && (month > 1))
                {
                    max++;
                    if (month > 2)
                    {
                        min++;
                    }
                }
                // Days beyond the month's length, such as 30/02, give the invalid marker.
                if (day > (max - min))
                    return 1000000000;
                doy = min + day;
            }
            // For 01/03/2000: 4*146097 + 3*36524 + 24*1461 + 3*365 + 61 = 730180.
            return (fourthcentury * DAYS_IN_FOUR_CENTURIES + century * DAYS_IN_CENTURY + fourthyears * DAYS_IN_FOUR_YEARS + year * DAYS_IN_YEAR + doy);
        }

        private string NumberToDate(int date)
        {
            // Zero and negative counts, the empty and failed dates, display as null.
            if (date <= 0)
                return null;
            date--;
            int fourthcentury = date / DAYS_IN_FOUR_CENTURIES;
            date -= fourthcentury * DAYS_IN_FOUR_CENTURIES;

            int century = date / DAYS_IN_CENTURY;
            // The last day of a 400-year cycle would compute century 4; clamping keeps it in the
            // fourth century.
            if (century > 3) century = 3;
            date -= century * DAYS_IN_CENTURY;

            int fourthyears = date / DAYS_IN_FOUR_YEARS;
            date -= fourthyears * DAYS_IN_FOUR_YEARS;

            int year = date / DAYS_IN_YEAR;
            // Likewise the leap day ending a four-year block would compute year 4 and is clamped
            // to 3.
            if (year > 3) year = 3;
            date -= year * DAYS_IN_YEAR;
            year = fourthcentury * 400 + century * 100 + fourthyears * 4 + year + 1;

            bool leap = false;
            if (year % 4 == 0)
            {
                if (year % 100 != 0 || year % 400 == 0)
                {
                    leap = true;
                }
            }
            // Dividing by 31 never overshoots: the guess is the true month or the one before.
            int month = (date / DAYS_IN_MONTH) + 1;
            int day = date_day_tab[month];
            if (leap && month > 1)
                day++;
            // When the zero-based day reaches the next month's start, the guess was one short.
            // Then day already holds that month's start offset.
            if (date >= day)
            {
                month++;
            }
            else
            {
                day = date_day_tab[month - 1];
                if (leap && month > 2)
                    day++;
            }
            // For date 59 in a non-leap year the guess is month 2 with start 59, so month becomes
            // 3 and day 1.
            day = (date - day) + 1;

            return string.Format("{0:00}/{1:00}/{2:0000}", day, month, year);
        }
    }
}
