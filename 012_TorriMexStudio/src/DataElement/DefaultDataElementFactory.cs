/*
 * Builds data elements of one fixed type from marshalled data. Create makes the element and fills
 * it through Refresh, which passes the pointer and this factory to UnmarshalData. The
 * property-change callback is attached only after Refresh returns.
 */
using System;

namespace TorriMex.Studio.DataElement
{
    public class DefaultDataElementFactory<DataElementType> : IDataElementFactory where DataElementType : IDataElement, new()
    {
        public virtual IDataElement Create(IntPtr marshalledData, object dataElementManager, PropertyChangeCallback propertyChangeCallback)
        {
            var element = new DataElementType();
            Refresh(element, marshalledData);
            element.PropertyChangeDelegate = propertyChangeCallback;
            return element;
        }

        public virtual IDataElement Refresh(DataElementType element, IntPtr marshalledData)
        {
            element.UnmarshalData(marshalledData, this);
            return element;
        }

        /// <summary>
        /// The key is ignored; each call returns a new default instance.
        /// </summary>
        public virtual DataElementType GetInstanceByKey(object key)
        {
            return new DataElementType();
        }

	}
}
