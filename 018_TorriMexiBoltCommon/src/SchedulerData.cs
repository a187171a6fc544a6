/*
 * Keeps one schedule in two forms: flat string and number properties serialized to XML under the
 * Scheduler root, and four editable child models excluded from XML. Init builds the child models
 * from the flat values according to trigger_type and then forwards their change events.
 * PrepareForSave writes the active child back into the flat values, so editing sits between the
 * two calls, and Init must run first because it creates the children.
 * GetCustumPropertiesForEnablement turns the flat values into localized property descriptors.
 * ExecutionTime holds one run time or from-to range and sorts by its start.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using Torrimex.iBolt.Common.Resources;

namespace Torrimex.iBolt.Common
{
    [XmlRoot("Scheduler")]
    public class SchedulerData : INotifyPropertyChanged
    {
        private IntervalSchedulerData _intervalScheduler;
        private DailySchedulerData _dailyScheduler;
        private WeeklySchedulerData _weeklyScheduler;
        private MonthlySchedulerData _monthlyScheduler;
        private string _schedulerType;
        private int _calendarExclusionId = 0;


        /// <summary>
        /// Init maps "I", "D", "W" and "M" to the interval, daily, weekly and monthly models; "A"
        /// is handled only by GetCustumPropertiesForEnablement.
        /// </summary>
        public string trigger_type { get; set; }
        /// <summary>
        /// Comma-separated lists of 1-based numbers: months 1..12 here, and weekdays 1..7 in
        /// DaysOfWeek, where 1 is shown as Sunday.
        /// </summary>
        public string Months { get; set; }
        public string DaysOfWeek { get; set; }

        /// <summary>
        /// GetCustumPropertiesForEnablement uses these DisplayName values as resource keys, not as
        /// shown text.
        /// </summary>
        [DisplayName("FlowEnablementDates")] 
        public string DaysInMonth { get; set; }

        /// <summary>
        /// Comma-separated times; weekly and monthly entries may be "from-to" ranges joined by a
        /// hyphen.
        /// </summary>
        [DisplayName("FlowEnablementTimes")]
        public string TimeInDay { get; set; }
        /// <summary>
        /// Total seconds for interval schedules and the repeat count for daily and weekly ones;
        /// monthly schedules do not use it.
        /// </summary>
        public int Interval { get; set; }
        public string Start_Date { get; set; }
        public string EndDate { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string serverID { get; set; }
        public string Operation { get; set; }
        public bool IntervalCalculateSchedRT { get; set; }
        public int IntervalMinutesAfterTheHour { get; set; }
        public int CalendarExclusionId
        {
            get
            {
                return _calendarExclusionId;
            }
            set
            { 
                _calendarExclusionId = value;
                OnPropertyChanged("CalendarExclusionId");
            }
        }

        public List<ComboItem> CalendarExclusionsList { get; set; }

        /// <summary>
        /// Display-only fields filled by GetCustumPropertiesForEnablement; XmlIgnore keeps them out
        /// of the saved form.
        /// </summary>
        [XmlIgnore]
        [DisplayName("FlowEnablmentActivationType")]
        public string ActivationType { get; set; }

        [XmlIgnore]
        [DisplayName("FlowEnablmentSelectDays")]
        public string SelectDays { get; set; }

        [XmlIgnore]
        [DisplayName("FlowEnablmentSelectMonths")]
        public string SelectMonths { get; set; }

        /// <summary>
        /// The kind being edited: Init copies it from trigger_type, and PrepareForSave copies it
        /// back.
        /// </summary>
        [XmlIgnore]
        public string SchedulerType
        {
            get { return _schedulerType; }
            set
            {
                _schedulerType = value;
                OnPropertyChanged("SchedulerType");
            }
        }

        [XmlIgnore]
        public IntervalSchedulerData IntervalScheduler
        {
            get { return _intervalScheduler; }
            set
            {
                _intervalScheduler = value;
                OnPropertyChanged("IntervalScheduler");
            }
        }

        [XmlIgnore]
        public DailySchedulerData DailyScheduler
        {
            get { return _dailyScheduler; }
            set
            {
                _dailyScheduler = value;
                OnPropertyChanged("DailyScheduler");
            }

        }
        [XmlIgnore]
        public WeeklySchedulerData WeeklyScheduler
        {
            get { return _weeklyScheduler; }
            set
            {
                _weeklyScheduler = value;
                OnPropertyChanged("WeeklyScheduler");
            }
        }

        [XmlIgnore]
        public MonthlySchedulerData MonthlyScheduler
        {
            get { return _monthlyScheduler; }
            set
            {
                _monthlyScheduler = value;
                OnPropertyChanged("MonthlyScheduler");
            }
        }

        /// <summary>
        /// Rebuilt and returned on each call of GetCustumPropertiesForEnablement.
        /// </summary>
        private PropertyDescriptorCollection _properties = new PropertyDescriptorCollection(null);

        /// <summary>
        /// Leaves every value unset; XmlSerializer needs a parameterless constructor to
        /// deserialize.
        /// </summary>
        public SchedulerData()
        {
        }

        /// <summary>
        /// True gives an interval schedule and false one of kind "A". Both get the same times and
        /// today's date in day/month/year order, independent of the current culture.
        /// </summary>
        public SchedulerData(bool isScheduler)
        {
            if (isScheduler)
            {
                trigger_type = "I";
                Operation = "0";
            }
            else
            {
                trigger_type = "A";
                Operation = "4";
            }



            Interval = 0;
            Start_Date = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            EndDate = "00/00/0000";
            StartTime = "00:00:00";
            EndTime = "00:00:00";
            IntervalCalculateSchedRT = true;
        }

        /// <summary>
        /// Must run before any child model is read. Calling it again replaces all four children
        /// with fresh ones built from the flat values.
        /// </summary>
        public void Init()
        {
            // initial model classes
            _schedulerType = trigger_type;
            // Writing the fields directly raises no notifications while the model is being set up.
            _intervalScheduler = new IntervalSchedulerData();
            _dailyScheduler = new DailySchedulerData();
            _weeklyScheduler = new WeeklySchedulerData();
            _monthlyScheduler = new MonthlySchedulerData();

            switch (_schedulerType)
            {
                case "I":
                    // Splits the total seconds back into parts; for example, 90061 gives 1 day, 1
                    // hour, 1 minute and 1 second. PrepareForSave reverses this.
                    var ts = TimeSpan.FromSeconds(Interval);
                    // The mode is set before the values because changing the mode zeroes them.
                    _intervalScheduler.IntervalCalculateSchedRT = IntervalCalculateSchedRT;
                    _intervalScheduler.Days = ts.Days;
                    _intervalScheduler.Hours = ts.Hours;
                    _intervalScheduler.Minutes = ts.Minutes;
                    _intervalScheduler.Seconds = ts.Seconds;
                    _intervalScheduler.IntervalMinutesAfterTheHour = IntervalMinutesAfterTheHour;
                    break;

                case "D":
                    _dailyScheduler.Every = Interval;

                    // Each entry becomes one time with no end. A hyphen is not split here, so
                    // "08:00-09:00" stays one ExecuteTime. An empty TimeInDay gives one entry with
                    // an empty time, and a null one throws.
                    var executionTimes = TimeInDay.Split(',');

                    for (int i = 0; i < executionTimes.Length; i++)
                    {
                        _dailyScheduler.ExecuteTime.Add(new ExecutionTime
                        {
                            ExecuteTime = executionTimes[i],
                            ToExecuteTime = null
                        });
                    }
                    break;

                case "W":
                    _weeklyScheduler.Every = Interval;

                    var arr = DaysOfWeek.Split(',');
                    // Split always returns at least one element, so the seven default-true flags
                    // are always cleared and only the listed days end up set. An empty DaysOfWeek
                    // leaves no day set.
                    if (arr.Any())
                    {
                        for (int i = 0; i < 7; i++)
                        {
                            _weeklyScheduler.ExecuteDays[i] = false;
                        }
                    }
                    foreach (var day in arr)
                    {
                        // Day numbers 1..7 map to indexes 0..6. Empty entries are skipped. Convert.ToInt32
                        // rejects a non-numeric entry, and numbers outside 1..7 overflow the seven flags.
                        if (!string.IsNullOrEmpty(day))
                        {
                            _weeklyScheduler.ExecuteDays[Convert.ToInt32(day) - 1] = true;
                        }
                    }

                    var times = TimeInDay.Split(',');

                    foreach (var item in times)
                    {
                        var time = new string[2];
                        // "08:00-10:00" becomes start 08:00 and end 10:00. A plain "08:00" keeps
                        // the array's null second slot, so its end stays null and it is saved
                        // without a hyphen.
                        if (item.Contains("-"))
                        {
                            time = item.Split('-');
                        }
                        else
                        {
                            time[0] = item;
                        }

                        _weeklyScheduler.ExecuteTime.Add(new ExecutionTime
                        {
                            ExecuteTime = time[0],
                            ToExecuteTime = time[1]
                        });
                    }
                    break;

                case "M":
                    // Day flags start all false and need no clearing; "1,31" sets indexes 0 and
                    // 30.
                    var split = DaysInMonth.Split(',');
                    foreach (var day in split)
                    {
                        if (!string.IsNullOrEmpty(day))
                        {
                            _monthlyScheduler.ExecuteDays[Convert.ToInt32(day) - 1] = true;
                        }
                    }

                    var executeMonths = Months.Split(',');

                    // This is always true, as with weekdays, so only the listed months stay
                    // enabled: "1,6" leaves indexes 0 and 5 set.
                    if (executeMonths.Any())
                    {
                        for (int i = 0; i < 12; i++)
                        {
                            _monthlyScheduler.ExecuteMonths[i] = false;
                        }
                    }

                    foreach (var month in executeMonths)
                    {
                        if (!string.IsNullOrEmpty(month))
                        {
                            _monthlyScheduler.ExecuteMonths[Convert.ToInt32(month) - 1] = true;
                        }
                    }

                    // Same from-to parsing as the weekly case.
                    var timeInDay = TimeInDay.Split(',');

                    foreach (var item in timeInDay)
                    {
                        var time = new string[2];
                        if (item.Contains("-"))
                        {
                            time = item.Split('-');
                        }
                        else
                        {
                            time[0] = item;
                        }

                        _monthlyScheduler.ExecuteTime.Add(new ExecutionTime
                        {
                            ExecuteTime = time[0],
                            ToExecuteTime= time[1]
                        });
                    }

                    break;
            }

            // subscribe for child scheduler property changed event     
            _intervalScheduler.PropertyChanged += SchedulerData_PropertyChanged;
            // Subscribing only after the children are filled keeps the setup above from reaching
            // this object's listeners.
            _dailyScheduler.PropertyChanged += SchedulerData_PropertyChanged;
            _weeklyScheduler.PropertyChanged += SchedulerData_PropertyChanged;
            _monthlyScheduler.PropertyChanged += SchedulerData_PropertyChanged;
        }

        /// <summary>
        /// Re-raises a child event unchanged, so listeners receive the child as sender together
        /// with the child's property name.
        /// </summary>
        private void SchedulerData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(sender, e);
        }

        #region Format

        /// <summary>
        /// Joins times with commas and adds "-end" when an end is set: 08:00 with no end plus 09:00
        /// to 10:00 gives "08:00,09:00-10:00". Only a null end is left out, so an empty end still
        /// adds a hyphen.
        /// </summary>
        private string ExecutionTimeToString(ExecutionTime[] executionTimes)
        {
            var sb = new StringBuilder();
            foreach (var day in executionTimes)
            {
                if (sb.Length > 0)
                {
                    sb.Append(",");
                }

                sb.Append(day.ToExecuteTime != null ? $"{day.ExecuteTime}-{day.ToExecuteTime}" : day.ExecuteTime);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Lists the 1-based positions of true flags: {true, false, true} gives "1,3", and all
        /// false gives an empty string.
        /// </summary>
        private string ScheduledToString(bool[] executed)
        {
            var sb = new StringBuilder();
            for (int i = 1; i <= executed.Length; i++)
            {
                if (executed[i - 1])
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(i);
                }
            }
            return sb.ToString();
        }

        #endregion Format

        /// <summary>
        /// Reads the child that matches the current SchedulerType. Kinds other than I, D, W and M
        /// update only trigger_type. The children are null until Init has run.
        /// </summary>
        public void PrepareForSave()
        {
            trigger_type = _schedulerType;
            switch (trigger_type)
            {
                case "I":
                    // Days are folded into hours for the hours, minutes, seconds constructor: 1
                    // day, 1 hour, 1 minute and 1 second gives 25:01:01, which is 90061 seconds.
                    TimeSpan ts = new TimeSpan(_intervalScheduler.Hours + _intervalScheduler.Days * 24, _intervalScheduler.Minutes, _intervalScheduler.Seconds);
                    Interval = Convert.ToInt32(ts.TotalSeconds);
                    IntervalMinutesAfterTheHour = _intervalScheduler.IntervalMinutesAfterTheHour;
                    IntervalCalculateSchedRT = _intervalScheduler.IntervalCalculateSchedRT;
                    break;

                case "D":
                    Interval = _dailyScheduler.Every;
                    TimeInDay = ExecutionTimeToString(_dailyScheduler.ExecuteTime.ToArray());
                    break;

                case "W":
                    Interval = _weeklyScheduler.Every;
                    DaysOfWeek = ScheduledToString(_weeklyScheduler.ExecuteDays.ToArray());
                    TimeInDay = ExecutionTimeToString(_weeklyScheduler.ExecuteTime.ToArray());
                    break;

                // Monthly schedules leave Interval unchanged.
                case "M":
                    DaysInMonth = ScheduledToString(_monthlyScheduler.ExecuteDays.ToArray());
                    Months = ScheduledToString(_monthlyScheduler.ExecuteMonths.ToArray());
                    TimeInDay = ExecutionTimeToString(_monthlyScheduler.ExecuteTime.ToArray());

                    break;
            }
        }

        /// <summary>
        /// Fills SelectMonths and SelectDays first. It then copies the descriptors needed for
        /// trigger_type, not SchedulerType, and gives each a display name looked up in the
        /// CommonResource resources using its DisplayName attribute as the key. Kinds other than A,
        /// W and M return an empty collection.
        /// </summary>
        public PropertyDescriptorCollection GetCustumPropertiesForEnablement()
        {
            privateInitForFlowEnablement();
            _properties = new PropertyDescriptorCollection(null);
            PropertyDescriptorCollection attr = TypeDescriptor.GetProperties(this);
            var rm = new ResourceManager("CommonResource", Assembly.GetExecutingAssembly());
            switch (trigger_type)
            {
                case "A":
                    ActivationType = Resource.FlowEnablmentAlways;
                    // CreateProperty copies the existing descriptor and adds the localized name as
                    // an attribute.
                    _properties.Add(TypeDescriptor.CreateProperty(GetType(), attr["ActivationType"], new DisplayNameAttribute(rm.GetString(attr["ActivationType"].DisplayName))));
                    break;

                case "W":
                    ActivationType = Resource.FlowEnablmentWeekly;
                    _properties.Add(TypeDescriptor.CreateProperty(GetType(), attr["ActivationType"], new DisplayNameAttribute(rm.GetString(attr["ActivationType"].DisplayName))));
                    _properties.Add(TypeDescriptor.CreateProperty(GetType(), attr["SelectDays"], new DisplayNameAttribute(rm.GetString(attr["SelectDays"].DisplayName))));
                    _properties.Add(TypeDescriptor.CreateProperty(GetType(), attr["TimeInDay"], new DisplayNameAttribute(rm.GetString(attr["TimeInDay"].DisplayName))));
                    break;

                case "M":
                    ActivationType = Resource.FlowEnablmentMonthly;
                    _properties.Add(TypeDescriptor.CreateProperty(GetType(), attr["ActivationType"], new DisplayNameAttribute(rm.GetString(attr["ActivationType"].DisplayName))));
                    _properties.Add(TypeDescriptor.CreateProperty(GetType(), attr["SelectMonths"], new DisplayNameAttribute(rm.GetString(attr["SelectMonths"].DisplayName))));
                    _properties.Add(TypeDescriptor.CreateProperty(GetType(), attr["DaysInMonth"], new DisplayNameAttribute(rm.GetString(attr["DaysInMonth"].DisplayName))));
                    _properties.Add(TypeDescriptor.CreateProperty(GetType(), attr["TimeInDay"], new DisplayNameAttribute(rm.GetString(attr["TimeInDay"].DisplayName))));
                    break;
            }
            return _properties;
        }

        /// <summary>
        /// Every non-empty entry must be a key of the dictionary. Empty entries are skipped, so an
        /// empty input gives "".
        /// </summary>
        private string ScheduledToString(string[] dataArr, Dictionary<string, string> dictionary)
        {
            // Entries are not trimmed, so "1, 2" fails on the key " 2". Months "1,12" gives the
            // January and December texts joined by a comma.
            var sb = new StringBuilder();
            foreach (var day in dataArr)
            {
                if (string.IsNullOrEmpty(day))
                {
                    continue;
                }

                if (sb.Length > 0)
                {
                    sb.Append(",");
                }

                sb.Append(dictionary[day]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Turns the stored number lists into resource names for display. A null list leaves its
        /// display field as it was.
        /// </summary>
        private void privateInitForFlowEnablement()
        {
            if (Months != null)
            {
                var dicMonth = new Dictionary<string, string>
                {
                    {"1", Resource.FlowEnablmentJan},
                    {"2", Resource.FlowEnablmentFeb},
                    {"3", Resource.FlowEnablmentMar},
                    {"4", Resource.FlowEnablmentApr},
                    {"5", Resource.FlowEnablmentMay},
                    {"6", Resource.FlowEnablmentJun},
                    {"7", Resource.FlowEnablmentJul},
                    {"8", Resource.FlowEnablmentAug},
                    {"9", Resource.FlowEnablmentSep},
                    {"10", Resource.FlowEnablmentOct},
                    {"11", Resource.FlowEnablmentNov},
                    {"12", Resource.FlowEnablmentDec}
                };
                
                SelectMonths = ScheduledToString(Months.Split(','), dicMonth);
            }

            if (DaysOfWeek != null)
            {
                // Weekday 1 is Sunday and 7 is Saturday; for example, "2,6" shows the Monday and
                // Friday texts.
                var dicWeek = new Dictionary<string, string>
                {
                    {"1", Resource.FlowEnablmentSunday},
                    {"2", Resource.FlowEnablmentMonday},
                    {"3", Resource.FlowEnablmentTuesday},
                    {"4", Resource.FlowEnablmentWednday},
                    {"5", Resource.FlowEnablmentThursday},
                    {"6", Resource.FlowEnablmentFriday},
                    {"7", Resource.FlowEnablmentSaturday}
                };

                SelectDays = ScheduledToString(DaysOfWeek.Split(','), dicWeek);
            }
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion
    }

    /// <summary>
    /// One run time as entered text, optionally with an end; instances sort by start time.
    /// </summary>
    public class ExecutionTime : INotifyPropertyChanged, IComparable
    {
        private string executionTime;
        private string toExecutionTime;

        public string ExecuteTime
        {
            get
            {
                return executionTime;
            }

            set
            {
                // Every underscore becomes a zero before the value is stored, so "1_:30" becomes
                // "10:30". Listeners are notified after the replacement and see the changed text.
                executionTime = value;
                if (!string.IsNullOrEmpty(executionTime) && executionTime.Contains("_"))
                {
                    executionTime = executionTime.Replace("_", "0");
                }

                OnPropertyChanged("ExecuteTime");
            }
        }

        public string ToExecuteTime
        {
            get
            {
                return toExecutionTime;
            }

            set
            {
                // Same underscore replacement as ExecuteTime; null stays null and marks a time
                // without an end.
                toExecutionTime = value;
                if (!string.IsNullOrEmpty(toExecutionTime) && toExecutionTime.Contains("_"))
                {
                    toExecutionTime = toExecutionTime.Replace("_", "0");
                }

                OnPropertyChanged("ToExecuteTime");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Compares start times only. Text that TimeSpan cannot parse counts as zero, since
        /// TryParse leaves the default value on failure. Any obj that is not an ExecutionTime
        /// becomes null, and reading its property throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            TimeSpan timeSpan;
            TimeSpan.TryParse(ExecuteTime, out timeSpan);

            TimeSpan objTimeSpan;
            TimeSpan.TryParse((obj as ExecutionTime).ExecuteTime, out objTimeSpan);

            return timeSpan.CompareTo(objTimeSpan);
        }
    }
}
