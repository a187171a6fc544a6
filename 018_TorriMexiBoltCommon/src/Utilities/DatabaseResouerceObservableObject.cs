/*
 * Observable object whose IsConnected notifications carry its SchemaID in
 * DatabaseRefreshPropertyChangedEventArgs. Any other property name is not raised as given;
 * "IsConnected" goes to the base implementation instead.
 */
using System.Diagnostics.CodeAnalysis;
using TorriMex.Common.ViewModel;

namespace Torrimex.iBolt.Common.Utilities
{
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class DatabaseResouerceObservableObject:ObservableObject
    {
        public int SchemaID { get; set; }

        protected override void OnPropertyChanged(string propertyName)
        {
            if (propertyName == "IsConnected")
            {
                DatabaseRefreshPropertyChangedEventArgs eventArgs = new DatabaseRefreshPropertyChangedEventArgs(propertyName, SchemaID);
                // SchemaID is read when the event is raised, so set it before IsConnected changes.
                RaisePropertyChangedEvent(eventArgs);
            }
            else
            {
                base.OnPropertyChanged("IsConnected");
            }
        }
    }
}
