using System.ComponentModel;

namespace TorriMex.Studio.Program.DataView
{
    /// <summary>
    /// Raised by a data view line when something it refers to changed (such as the model its
    /// variable uses) rather than the line itself. The data view refreshes on it but does not
    /// mark the task dirty.
    /// </summary>
    public class ReferencedPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        public ReferencedPropertyChangedEventArgs(string propertyName)
            : base(propertyName)
        {
        }
    }
}
