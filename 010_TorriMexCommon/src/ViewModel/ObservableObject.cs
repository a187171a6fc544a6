namespace TorriMex.Common.ViewModel
{
    using System.ComponentModel;

    /// <summary>
    /// A simple view model implementing the INotiyPropertyChanged interface.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised when a public property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region OnPropertyChanged
        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the property that changes.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Override this to intercept every notification raised by name;
            // RaisePropertyChangedEvent itself cannot be overridden.
            this.RaisePropertyChangedEvent(new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="eventArgs">The <see cref="PropertyChangedEventArgs"/> containing the arguments for the <see cref="PropertyChanged"/> event.</param>
        protected void RaisePropertyChangedEvent(PropertyChangedEventArgs eventArgs)
        {
            // Copied to a local so that a handler unsubscribing between the null check and the
            // call cannot cause a null invocation.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }
    }
}
