/*
 * Adapts the int-keyed native DataElementDictionary of DotNetProperty to the object-keyed
 * IPropertiesDictionary interface that property lists use. Each object key is cast to int, so
 * callers must pass boxed ints or get an InvalidCastException. UnMarshalData turns a native
 * GENERIC_PROPERTY block into a DotNetProperty, reusing the element it is given or creating a new
 * one. GetKeysEnumerator exposes just the keys as objects, which DotNetPropList uses for
 * ModelProps.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using StudioDllMgWrapper = TorriMex.Studio.Bridge.StudioDllWrapper;
using TorriMex.Studio.DataElement;
using log4net;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property
{
    class DotNetPropertiesDictionary : DataElementDictionary<DotNetProperty>, IPropertiesDictionary
    {
        public DotNetPropertiesDictionary(CreateNewDelegate<IDataElement> createNew, ILog log, object marshalingData)
            : base(createNew, log, marshalingData)
        {
        }

        protected override IDataElement UnMarshalData(IntPtr marshalledData, object DataManager, IDataElement elem)
        {
            // When elem is given, it is refreshed in place rather than replaced. The struct is
            // copied out of native memory with Marshal.PtrToStructure before the property converts
            // it.
            DotNetProperty newProperty = (elem == null) ? (DotNetProperty)CreateNewDataElement(marshalledData, DataManager) : elem as DotNetProperty;
            StudioDllMgWrapper.GENERIC_PROPERTY structData = (StudioDllMgWrapper.GENERIC_PROPERTY)Marshal.PtrToStructure(marshalledData, typeof(StudioDllMgWrapper.GENERIC_PROPERTY));
            newProperty.ConvertFromDllElement(structData, DataManager);
            return newProperty;
        }

        public void Add(object key, PropertyBase property)
        {
            base.Add((int)key);
        }

        public bool TryGetValue(object key, out PropertyBase value)
        {
            DotNetProperty val;
            bool resHasIt = base.TryGetValue((int)key, out val);
            value = val;
            return resHasIt;
        }

        public bool UpdateValue(object key, PropertyBase val)
        {
            return base.UpdateValue((int)key, val as DotNetProperty);
        }

        public bool SupportsProperty(object key)
        {
            // Returns true for any key, so this dictionary never rejects a property id.
            return true;
        }

        public IPropertyFactory GetPropertyFactory(object key)
        {
            // Creates a new factory on every call; the key plays no part in the result.
            return new DotNetPropertyFactory();
        }

        public bool ContainsKey(object key)
        {
            return base.ContainsKey((int)key);
        }

        public bool Remove(object key)
        {
            return base.Remove((int)key);
        }

        public System.Collections.Generic.IEnumerator<object> GetKeysEnumerator()
        {
            return new PropertyDictionaryKeyEnumerator(this);
        }
        /// <summary>
        /// Walks the base dictionary's enumerator and yields each int key boxed as object. The cast
        /// in the constructor requires the base GetEnumerator to return a Dictionary&lt;int,
        /// DotNetProperty&gt;.Enumerator.
        /// </summary>
        private class PropertyDictionaryKeyEnumerator : IEnumerator<object>
        {
            private DotNetPropertiesDictionary dictionary;
            /// <summary>
            /// Kept as a mutable struct field so that MoveNext and Current act on the same
            /// enumerator rather than on copies.
            /// </summary>
            private Dictionary<int, DotNetProperty>.Enumerator enumerator;

            public PropertyDictionaryKeyEnumerator(DotNetPropertiesDictionary dictionary)
            {
                this.dictionary = dictionary;
                this.enumerator = (Dictionary<int, DotNetProperty>.Enumerator)dictionary.GetEnumerator();
            }
            #region IEnumerator<object> Members

            public object Current
            {
                get { return enumerator.Current.Key; }
            }

            #endregion

            #region IDisposable Members

            public void Dispose()
            {
                enumerator.Dispose();
            }

            #endregion

            #region IEnumerator Members

            public bool MoveNext()
            {
                return enumerator.MoveNext();
            }

            public void Reset()
            {
                ((System.Collections.IEnumerator)enumerator).Reset();
            }

            object System.Collections.IEnumerator.Current
            {
                get { return enumerator.Current.Key; }
            }

            #endregion
        }
    }
}
