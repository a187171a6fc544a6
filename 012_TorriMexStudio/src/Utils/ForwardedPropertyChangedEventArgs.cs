using System.ComponentModel;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Enables observers of the property changed event to obtain the preceding sender.
    /// </summary>
    /// <remarks>
    /// This class is useful when a change in a model's property also raises a property change event from the model.
    /// The preceding sender is the view model that notified the model of the change, and the original args used describe
    /// the original change.
    /// </remarks>
    internal class ForwardedPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// The original event args that were passed to the model's property changed notifier.
        /// </summary>
        public PropertyChangedEventArgs ForwardedEventArgs { get; private set; }

        /// <summary>
        /// The original sender that raised the property changed event that was forwarded to the model.
        /// </summary>
        public object PrecedingEventSource { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ForwardedPropertyChangedEventArgs"/> class.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        /// <param name="prededingSender">The sender that notified the model of the property change.</param>
        /// <param name="forwardedArgs">The arguments the model used to describe the property change.</param>
        public ForwardedPropertyChangedEventArgs(string propertyName, object prededingSender, PropertyChangedEventArgs forwardedArgs) : base(propertyName)
        {
            // Both values are stored as given, so either can be null.
            this.ForwardedEventArgs = forwardedArgs;
            this.PrecedingEventSource = prededingSender;
        }
    }
}
