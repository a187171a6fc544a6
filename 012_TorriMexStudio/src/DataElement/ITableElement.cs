/*
 * Table lines carrying Isn and HeaderIsn, with property-change notifications.
 */
namespace TorriMex.Studio.DataElement
{
    using System.ComponentModel;

    public interface ITableElement : IDataElement, INotifyPropertyChanged
    {
        int Isn { get; }
        int HeaderIsn { get; }
    }
}
