/*
 * One row in the list of chosen programs, holding a program's name and its folder name. Only
 * IsToolTipEnable raises a change notification, and it does so on every assignment, even when the
 * value is unchanged. The two names are set once when the row is created.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TorriMex.Studio.Forms.Dialog.Web.GenerateWebApplication
{
    public class SelectedWebClientPrograms : INotifyPropertyChanged
    {
        private bool isToolTipEnable;

        public bool IsToolTipEnable
        {
            get
            {
                return isToolTipEnable;
            }
            set
            {
                isToolTipEnable = value;
                OnPropertyChanged("IsToolTipEnable");
            }
        }

        public string SelectedWebClientProgramName { get; set; }

        public string SelectedWebClientProgramFolderName { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, eventArgs);
            }
        }
    }
}
