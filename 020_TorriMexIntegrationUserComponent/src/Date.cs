using System;
using System.Linq;
using TorriMex.Integration.UserComponents.Interfaces;

namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Represents a UTF-8 string to be treated as a Magic Date type.
    /// </summary>
    public class Date : IMagicType
    {
        #region private data members
        /// <summary>
        /// Holds the years part of the current date.
        /// </summary>
        private int years;

        /// <summary>
        /// Holds the months part of the current date.
        /// </summary>
        private int months;

        /// <summary>
        /// Holds the days part of the current date.
        /// </summary>
        private int days;
        #endregion

        #region public methodes
        /// <summary>
        /// Sets the current date object with the given date.
        /// </summary>
        /// <param name="years">The requested years</param>
        /// <param name="months">The requested months </param>
        /// <param name="days">The requested days</param>
        public void SetDate(int years, int months, int days)
        {
            // Parts are stored without checks, so an invalid combination such as month 13 is kept
            // and fails only in GetDate.
            this.years = years;
            this.months = months;
            this.days = days;
        }

        /// <summary>
        /// Sets the current date object with the DateTime type
        /// </summary>
        /// <param name="date">The date part of the DateTime</param>
        public void SetDate(System.DateTime date)
        {
            years = date.Year;
            months = date.Month;
            days = date.Day;
        }

        /// <summary>
        /// Gets the DateTime type from the date object
        /// </summary>
        /// <returns>DateTime object</returns>
        public DateTime GetDate()
        {
            // Throws ArgumentOutOfRangeException if the parts do not form a valid date; the
            // default 0/0/0 also throws.
            return new DateTime(years, months, days);
        }

        /// <summary>
        /// ToString of the current date
        /// </summary>
        /// <returns>Date Format: years/months/days leading zero if needed and "/" as separator</returns>
        public override string ToString()
        {
            // Each part is zero-padded, e.g. 2024, 3 and 7 give "2024/03/07"; a year above 9999
            // prints all its digits.
            return years.ToString("0000")+ "/" + months.ToString("00") +"/"+ days.ToString("00");
        }
    #endregion

    }
}
