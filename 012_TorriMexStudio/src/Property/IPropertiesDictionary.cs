/*
 * Defines the keyed property store that both dictionaries implement, plus a delegate that routes a
 * key to the store responsible for it.
 */
namespace TorriMex.Studio.Property
{
    public delegate IPropertiesDictionary GetDictionaryForKeyDelegate(object key);
    public interface IPropertiesDictionary
    {
        bool ContainsKey(object key);
        void Add(object key, PropertyBase property);
        bool TryGetValue(object key, out PropertyBase value);
        bool UpdateValue(object key, PropertyBase val);
        bool Remove(object key);
        bool SupportsProperty(object key);
        IPropertyFactory GetPropertyFactory(object key);
    }
}
