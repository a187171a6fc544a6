/*
 * Holds a weekly schedule: a repeat count, seven day flags and the times of day to run, with
 * optional end times. Day flags live in an observable collection, so a single toggle is announced,
 * while the time list is announced only when replaced. SchedulerData fills this object in Init and
 * writes it back in PrepareForSave.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Torrimex.iBolt.Common
{
    public class WeeklySchedulerData : INotifyPropertyChanged
    {
        private List<ExecutionTime> _executeTime;
        private int _every;
        private ObservableCollection<bool> _executeDays;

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

        public int Every
        {
            get
            {
                return _every;
            }

            set
            {
                _every = value;
                OnPropertyChanged("Every");
            }
        }

        public ObservableCollection<bool> ExecuteDays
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

        public WeeklySchedulerData()
        {
            ExecuteTime = new List<ExecutionTime>();
            // The repeat count defaults to 1 and all seven days start enabled. Init clears the
            // days before setting the listed ones, day number n at index n - 1.
            Every = 1;
            ExecuteDays = new ObservableCollection<bool> { true, true, true, true, true, true, true };
            ExecuteDays.CollectionChanged += ExecuteDays_CollectionChanged;
        }

        /// <summary>
        /// Turns a single day toggle into an ExecuteDays change, which SchedulerData then forwards
        /// to its own listeners.
        /// </summary>
        void ExecuteDays_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("ExecuteDays");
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
