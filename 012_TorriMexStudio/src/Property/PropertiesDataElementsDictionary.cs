/*
 * Adapts the data-element dictionary of Property objects to IPropertiesDictionary. Object keys are
 * cast to int before each base call, and values are cast between PropertyBase and Property. Keys
 * listed in IgnoreProperties are skipped when lines are fetched, and each call to
 * GetPropertyFactory returns a new MagicPropertyFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.DataElement;
using log4net;

namespace TorriMex.Studio.Property
{
    public class PropertiesDataElementsDictionary : DataElementDictionary<Property>, IPropertiesDictionary
    {
        public HashSet<PropType> IgnoreProperties
        {
            get { return ignoreProperties; }
            set { ignoreProperties = value; }
        }

        public PropertiesDataElementsDictionary(CreateNewDelegate<IDataElement> createNew, ILog log, object marshalingData, GetDictionaryForKeyDelegate getDictionaryForKey)
            : base(createNew, log, marshalingData)
        {
            this.getDictionaryForKey = getDictionaryForKey;
        }

        HashSet<PropType> ignoreProperties=new HashSet<PropType>();

        private readonly GetDictionaryForKeyDelegate getDictionaryForKey;

        

        public bool ContainsKey(object key)
        {
            return base.ContainsKey((int)key);
        }

        /// <summary>
        /// The property argument is not passed on; only the key reaches the base Add.
        /// </summary>
        public void Add(object key, PropertyBase property)
        {
            base.Add((int)key);
        }

        public bool TryGetValue(object key, out PropertyBase value)
        {
            Property property;
            bool found = base.TryGetValue((int)key, out property);
            value = property;
            return found;
        }

        public bool UpdateValue(object key, PropertyBase val)
        {
            // val must be a Property. Any other PropertyBase subclass makes this cast throw
            // InvalidCastException.
            return base.UpdateValue((int)key, (Property)val);
        }

        public bool Remove(object key)
        {
            return base.Remove((int)key);
        }

        public bool SupportsProperty(object key)
        {
            // Ownership is a reference comparison with the store that the delegate picks for the
            // key.
            return this == getDictionaryForKey(key);
        }

        public IPropertyFactory GetPropertyFactory(object key)
        {
            return new MagicPropertyFactory();
        }

      

        internal override void GetLine(int key, int insertAfterKey)
        {
            // The int key is read as a PropType, so a key in the ignore set returns before the
            // base call runs.
            if (IgnoreProperties.Contains((PropType)key))
            {
                return;
            }
            base.GetLine(key, insertAfterKey);
        }


       
    }
}
