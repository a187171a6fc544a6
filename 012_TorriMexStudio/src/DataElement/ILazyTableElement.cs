/*
 * A table data element whose key can be assigned after construction through SetKey.
 */
using System.ComponentModel;

namespace TorriMex.Studio.DataElement {
	public interface ILazyTableElement : ITableElement, IDataElement, INotifyPropertyChanged {
		void SetKey(object key);
	}
}
