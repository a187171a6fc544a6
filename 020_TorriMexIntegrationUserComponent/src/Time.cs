using System;
using System.Linq;
using TorriMex.Integration.UserComponents.Interfaces;

namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Represents a UTF-8 string to be treated as a Magic Time type.
    /// </summary>
    public class Time : IMagicType
    {
        #region private data members
        /// <summary>
        /// Holds the hours part of the current time
        /// </summary>
        private int hours;

        /// <summary>
        /// Holds the minutes part of the current time
        /// </summary>
        private int minutes;

        /// <summary>
        /// Holds the seconds part of the current time
        /// </summary>
        private int seconds;

        /// <summary>
        /// Holds the miliSeconeds part of the current time
        /// </summary>
        private int miliSeconeds;
        #endregion

        #region public methodes
        /// <summary>
        /// Sets the current time object with the given time.
        /// </summary>
        /// <param name="hours">The requested hours</param>
        /// <param name="minutes">The requested minutes </param>
        /// <param name="seconds">The requested seconds</param>
        /// <param name="miliSeconds">The requested miliSeconds</param>
        public void SetTime(int hours, int minutes, int seconds, int miliSeconds)
        {
            // Parts are stored without checks; out-of-range values fail only in GetTime.
            this.hours = hours;
            this.minutes = minutes;
            this.seconds = seconds;
            this.miliSeconeds = miliSeconds;
        }

        /// <summary>
        /// Sets the current time object with the DateTime type
        /// </summary>
        /// <param name="time">The time part of the DateTime</param>
        public void SetTime(System.DateTime time)
        {
            // The date part of the argument is dropped and only the time of day is kept.
            hours = time.Hour;
            minutes = time.Minute;
            seconds = time.Second;
            miliSeconeds = time.Millisecond;
        }

        /// <summary>
        /// Gets the DateTime type from the time object
        /// </summary>
        /// <returns>DateTime object</returns>
        public DateTime GetTime()
        {
            // Uses day 1/1/1 as the date, so only the time fields carry meaning; throws for hours
            // above 23, minutes or seconds above 59, or milliseconds above 999.
            return new DateTime(1, 1, 1, hours, minutes, seconds, miliSeconeds, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// ToString of the current time
        /// </summary>
        /// <returns>Time Format: 00:00:00:000 leading zero if needed ":" as separator</returns>
        public override string ToString()
        {
            // Milliseconds follow a colon, not a dot, e.g. 9:05:03 and 7 ms give "09:05:03:007".
            return hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00") + ":" + miliSeconeds.ToString("000");
        }
        #endregion

    }
}
