/*
 * Holds an interval schedule and validates it for binding through IDataErrorInfo.
 * IntervalCalculateSchedRT chooses the form: either days, hours, minutes and seconds, or hours
 * plus minutes after the hour. The value setters raise PropertyChanged with an empty name, so a
 * bound view re-reads every property, including the indexer, after each edit. The indexer writes
 * field and common errors into a shared dictionary. Error and IsValid only read that dictionary,
 * so they reflect the columns the indexer has already been asked about. Switching the mode resets
 * every value to zero.
 */
using Torrimex.iBolt.Common.Resources;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Torrimex.iBolt.Common
{       
    public class IntervalSchedulerData : INotifyPropertyChanged, IDataErrorInfo
    {
        #region Validation messages strings
        public string HoursErrorString
        {
            get
            {
                return
                    Resource.IncorrectSchedulerData_Hours;
            }
        }

        public string MinutesErrorString
        {
            get
            {
                return
                    Resource.IncorrectSchedulerData_Minutes;
            }
        }

        public string SecondsErrorString
        {
            get
            {
                return
                    Resource.IncorrectSchedulerData_Seconds;
            }
        }

        /// <summary>
        /// Returns the same resource text as MinutesErrorString.
        /// </summary>
        public string MinutesAfterTheHourErrorString
        {
            get
            {
                return
                    Resource.IncorrectSchedulerData_Minutes;
            }
        }

        public string IntervalErrorString
        {
            get
            {
                return
                    Resource.IncorrectSchedulerData_Interval;
            }
        }
        #endregion

        #region Member fields
        /// <summary>
        /// True selects the days, hours, minutes and seconds form; false selects hours plus minutes
        /// after the hour. The range and common checks below judge the fields differently in each
        /// mode.
        /// </summary>
        private bool intervalCalculateSchedRT;
        private int days;
        private int hours;
        private int minutes;
        private int second;
        private int intervalMinutesAfterTheHour;
        #endregion

        #region Constructor
        public IntervalSchedulerData()
        {
            // The field starts false, so this assignment counts as a change. It raises both mode
            // notifications and runs SetSchedulerDataDefaultValues, and the zero assignments below
            // repeat those defaults.
            IntervalCalculateSchedRT = true;
            Days = 0;
            Hours = 0;
            Minutes = 0;
            Seconds = 0;
            IntervalMinutesAfterTheHour = 0;
        }
        #endregion

        #region Error dictionary
        /// <summary>
        /// Maps a column constant, or CommonConst, to its current error text; a missing key means
        /// no error for that column. Only the indexer writes to it.
        /// </summary>
        readonly Dictionary<string, string> _errorDictionary = new Dictionary<string, string>();

        public const string HoursConst = "Hours";
        public const string MinutesConst = "Minutes";
        public const string SecondsConst = "Seconds";
        public const string IntervalMinutesAfterTheHourConst = "IntervalMinutesAfterTheHour";
        public const string CommonConst = "Common";
        #endregion

        #region Properties
        public bool IntervalCalculateSchedRT
        {
            get { return intervalCalculateSchedRT; }
            set
            {
                // Only a real change notifies and resets, so assigning the current mode again
                // keeps the entered values.
                if (value != intervalCalculateSchedRT)
                {
                    intervalCalculateSchedRT = value;

                    OnPropertyChanged("IntervalCalculateSchedRT");
                    OnPropertyChanged("NotIntervalCalculateSchedRT");

                    // Zeroes every value because the two modes read them differently.
                    // SchedulerData.Init sets the mode before the values for this reason.
                    SetSchedulerDataDefaultValues();
                }
            }
        }       

        [XmlIgnore]
        public bool NotIntervalCalculateSchedRT
        {
            get { return !intervalCalculateSchedRT; }
        }

        private void SetSchedulerDataDefaultValues()
        {
            Days = 0;
            Hours = 0;
            Minutes = 0;
            Seconds = 0;
            IntervalMinutesAfterTheHour = 0;
        }

        public int Days
        {
            get { return days; }
            // An empty property name tells listeners that all properties may have changed, so one
            // edit makes a bound view re-run the indexer for every field.
            set { days = value;  OnPropertyChanged(string.Empty); }
        }

        public int Hours
        {
            get { return hours; }
            set { hours = value; OnPropertyChanged(string.Empty); }
        }

        public int Minutes
        {
            get { return minutes; }
            set { minutes = value; OnPropertyChanged(string.Empty); }
        }

        public int Seconds
        {
            get { return second; }
            set { second = value; OnPropertyChanged(string.Empty); }
        }

        public int IntervalMinutesAfterTheHour
        {
            get { return intervalMinutesAfterTheHour; }
            set { intervalMinutesAfterTheHour = value; OnPropertyChanged(string.Empty); }
        }

        /// <summary>
        /// Updates the entry for the requested column, then the common entry. It returns the common
        /// error if there is one, otherwise the first entry the dictionary yields, which may belong
        /// to another column. A field error is stored only while IsValidSchedulerData is also
        /// false. For example, in RT mode Hours = 30 is non-zero, so it passes the common check and
        /// no hours error is stored. Unknown column names skip the switch and only run the common
        /// check.
        /// </summary>
        public string this[string columnName] // This is the default indexer of the class.    
        {
            get
            {
                switch (columnName)
                {
                    case HoursConst:
                        if (!IsValidSchedulerData && !HoursIsValid)
                        {
                            _errorDictionary[HoursConst] = HoursErrorString;
                        }
                        else
                        {
                            _errorDictionary.Remove(HoursConst);
                        };
                        break;

                    case MinutesConst:
                        if (!IsValidSchedulerData && !MinutesIsValid)
                        {
                            _errorDictionary[MinutesConst] = MinutesErrorString;
                        }
                        else
                        {
                            _errorDictionary.Remove(MinutesConst);
                        };
                        break;

                    case SecondsConst:
                        if (!IsValidSchedulerData && !SecondsIsValid)
                        {
                            _errorDictionary[SecondsConst] = SecondsErrorString;
                        }
                        else
                        {
                            _errorDictionary.Remove(SecondsConst);
                        };
                        break;

                    case IntervalMinutesAfterTheHourConst:
                        if (!IsValidSchedulerData && !IntervalMinutesAfterTheHourIsValid)
                        {
                            _errorDictionary[IntervalMinutesAfterTheHourConst] = MinutesAfterTheHourErrorString;
                        }
                        else
                        {
                            _errorDictionary.Remove(IntervalMinutesAfterTheHourConst);
                        };
                        break;
                }

                // check common interval error
                if ((!intervalCalculateSchedRT && ((IntervalMinutesAfterTheHour == 0 && Hours == 0) || (IntervalMinutesAfterTheHour > 0 && Hours == 0))) ||
                    (intervalCalculateSchedRT && Days == 0 && Hours == 0 && Minutes == 0 && Seconds == 0))
                {
                    // Reached outside RT mode when Hours is 0 and IntervalMinutesAfterTheHour is 0
                    // or more (for example 0 hours, 15 minutes after), or in RT mode when all four
                    // parts are 0. This is exactly the negation of IsValidSchedulerData.
                    string intervalError = IntervalErrorString;
                    _errorDictionary[CommonConst] = intervalError;
                    return intervalError;
                }
                else
                {
                    _errorDictionary.Remove(CommonConst);
                }

                // With no common error, this reports the first stored field error, or an empty
                // string when nothing is stored.
                return _errorDictionary.Any() ? _errorDictionary.First().Value : string.Empty;
            }
        }

        /// <summary>
        /// Reads the dictionary as the indexer last left it and runs no check itself.
        /// </summary>
        public string Error
        {
            get { return _errorDictionary.Any() ? _errorDictionary.First().Value : string.Empty; }
        }

        /// <summary>
        /// Outside RT mode hours are never range-checked here; in RT mode they must lie in 0..23.
        /// </summary>
        public bool HoursIsValid
        {
            get
            {
                return !intervalCalculateSchedRT || (hours >= 0 && hours <= 23);
            }
        }

        public bool MinutesIsValid
        {
            get
            {
                return !intervalCalculateSchedRT || (minutes >= 0 && minutes <= 59);
            }
        }

        public bool SecondsIsValid
        {
            get
            {
                return !intervalCalculateSchedRT || (second >= 0 && second <= 59);
            }
        }

        /// <summary>
        /// Reverses the pattern of the checks above: the value is limited to 0..59 only outside RT
        /// mode.
        /// </summary>
        public bool IntervalMinutesAfterTheHourIsValid
        {
            get
            {
                return intervalCalculateSchedRT || (!intervalCalculateSchedRT && intervalMinutesAfterTheHour >= 0 && intervalMinutesAfterTheHour <= 59);
            }
        }

        /// <summary>
        /// In RT mode this is true when any of the four parts is non-zero. Outside RT mode it is
        /// true when Hours is non-zero, for example Hours 1 with 30 minutes after the hour.
        /// </summary>
        public bool IsValidSchedulerData
        {
            get
            {
                return (intervalCalculateSchedRT || !((IntervalMinutesAfterTheHour == 0 && Hours == 0) || (IntervalMinutesAfterTheHour > 0 && Hours == 0))) &&
                        (!intervalCalculateSchedRT || Days != 0 || Hours != 0 || Minutes != 0 || Seconds != 0);
            }
        }

        /// <summary>
        /// True only when the dictionary is empty, so it is current only if the indexer ran after
        /// the last edit.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return !_errorDictionary.Any();
            }
        }

        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion                
    }
}
