/*
 * Holds one value and label pair for a choice list and raises PropertyChanged when either part is
 * replaced, so bound views refresh. ChoiceFactory builds these from enum fields.
 */
using System.ComponentModel;


namespace TorriMex.Studio.Utils
{
    public class ChoiceOption : INotifyPropertyChanged
    {
        private object val;
        private string description;

        public ChoiceOption(object id, string description)
        {
            this.val = id;
            this.description = description;
        }

        public object Val
        {
            get
            {
                return val;
            }

            set
            {
                // Both setters raise the event only when the new value differs from the stored
                // one; assigning the same value is silent.
                if (val != value)
                {
                    val = value;
                    NotifyPropertyChanged("Val");
                }
            }
        }

        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                if (description != value)
                {
                    description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string property)
        {
            // When nothing has subscribed to PropertyChanged, no event is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
