/*
 * Creates a data element from marshalled data, its manager, and a property-change callback.
 */
using System;

namespace TorriMex.Studio.DataElement {
	public interface IDataElementFactory {
		IDataElement Create(System.IntPtr marshalledData, Object dataElementManager, PropertyChangeCallback propertyChangeCallback);
	}
}
