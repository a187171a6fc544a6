/*
 * Holds the editable settings of a daily schedule: how often it repeats and the times of day to
 * run. Each setter raises PropertyChanged with its own property name. SchedulerData fills this
 * object in Init and reads it back in PrepareForSave.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Torrimex.iBolt.Common
{
    public class DailySchedulerData : INotifyPropertyChanged
    {
        private List<ExecutionTime> _executeTime;
        private int _every;

        /// <summary>
        /// Only assigning a whole new list raises a notification; adding or removing items in the
        /// List raises none.
        /// </summary>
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

        public DailySchedulerData()
        {
            ExecuteTime = new List<ExecutionTime>();
            Every = 1;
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
