/*
 * Stores properties in a plain in-memory dictionary keyed by any object and returns the same
 * factory for every key. Whether this store owns a key is decided outside it: the delegate given
 * at construction maps a key to the dictionary responsible for it, and SupportsProperty compares
 * that answer with this instance by reference.
 */
using System.Collections.Generic;

namespace TorriMex.Studio.Property
{
    public class BasicPropertiesDictionary : IPropertiesDictionary
    {
        protected Dictionary<object, PropertyBase> properties = new Dictionary<object, PropertyBase>();
        private readonly GetDictionaryForKeyDelegate getDictionaryForKey;
        private readonly IPropertyFactory propertyFactory;

        public BasicPropertiesDictionary(GetDictionaryForKeyDelegate getDictionaryForKey, IPropertyFactory propertyFactory)
        {
            this.getDictionaryForKey = getDictionaryForKey;
            this.propertyFactory = propertyFactory;
        }

        public bool ContainsKey(object key)
        {
            return properties.ContainsKey(key);
        }

        public void Add(object key, PropertyBase property)
        {
            // Dictionary.Add throws on a key that is already present; UpdateValue is the call that
            // inserts or overwrites.
            properties.Add(key, property); 
        }

        public bool TryGetValue(object key, out PropertyBase value)
        {
            return properties.TryGetValue(key, out value);
        }

        public bool Remove(object key)
        {
            return properties.Remove(key);
        }

        public bool UpdateValue(object key, PropertyBase val)
        {
            // The indexer inserts a missing key or replaces an existing entry, so this always
            // reports success.
            properties[key] = val;
            return true;
            
        }

        public bool SupportsProperty(object key)
        {
            return this == getDictionaryForKey(key);
        }

        public IPropertyFactory GetPropertyFactory(object key)
        {
            return propertyFactory;
        }

      
    }
}
