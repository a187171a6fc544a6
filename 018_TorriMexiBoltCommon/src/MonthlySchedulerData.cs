/*
 * Holds a monthly schedule: twelve month flags, thirty-one day-of-month flags and the times of day
 * to run. Month edits are announced through the observable collection. The day array and the time
 * list raise a notification only when replaced as a whole. SchedulerData fills this object in Init
 * and turns it back into text in PrepareForSave.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Torrimex.iBolt.Common
{
    public class MonthlySchedulerData : INotifyPropertyChanged
    {
        private ObservableCollection<bool> _executeMonths;
        private bool[] _executeDays;
        private List<ExecutionTime> _executeTime;

        public ObservableCollection<bool> ExecuteMonths
        {
            get
            {
                return _executeMonths;
            }

            set
            {
                _executeMonths = value;
                OnPropertyChanged("ExecuteMonths");
            }
        }

        public bool[] ExecuteDays
        {
            get
            {
                return _executeDays;
            }

            set
            {
                _executeDays = value;
                OnPropertyChanged("ExecuteDays");
            }
        }

        public List<ExecutionTime> ExecuteTime
        {
            get
            {
                return _executeTime;
            }

            set
            {
                _executeTime = value;
                OnPropertyChanged("ExecuteTime");
            }
        }

        public MonthlySchedulerData()
        {
            // All twelve months start enabled, month number n at index n - 1. SchedulerData.Init
            // clears them before setting the listed months.
            ExecuteMonths = new ObservableCollection<bool> { true, true, true, true, true, true, true, true, true, true, true, true };
            ExecuteMonths.CollectionChanged += ExecuteMonths_CollectionChanged;
            // Days start all false, day n at index n - 1, so index 30 is day 31. Writing an
            // element raises no notification.
            ExecuteDays = new bool[31];
            ExecuteTime = new List<ExecutionTime>();

        }

        /// <summary>
        /// Setting one month raises a collection change; re-raising it as ExecuteMonths lets
        /// SchedulerData forward it to its own listeners.
        /// </summary>
        void ExecuteMonths_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("ExecuteMonths");
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion
    }
}
