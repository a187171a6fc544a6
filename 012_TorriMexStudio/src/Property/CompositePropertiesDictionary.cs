/*
 * Routes each property key to the first registered dictionary whose SupportsProperty accepts it,
 * so registration order decides which dictionary owns a key. Because this composite reports
 * support for every key, it can itself be nested inside another composite. Lookups return false
 * when no dictionary claims the key, while the other operations forward to the selected dictionary
 * without a null check.
 */
using System.Collections.Generic;
using System.Linq;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Property
{
public class CompositePropertiesDictionary : IPropertiesDictionary
{
	/// <summary>
	/// Order matters: GetDictionaryByKey scans this list front to back, so a dictionary added
	/// earlier wins any key that a later one also supports.
	/// </summary>
	List<IPropertiesDictionary> dictionaries = new List<IPropertiesDictionary>();


	public void AddPropertiesDictionary(IPropertiesDictionary dictionary)
	{
		dictionaries.Add(dictionary);
	}


	IPropertiesDictionary GetDictionaryByKey(object key)
	{
		// Returns null when no registered dictionary supports the key; ContainsKey and TryGetValue
		// check for that, but Add, UpdateValue, Remove and GetPropertyFactory dereference the
		// result directly and throw NullReferenceException.
		return dictionaries.FirstOrDefault(d => d.SupportsProperty(key));
	}


	public bool ContainsKey(object key)
	{
		var dictionary = GetDictionaryByKey(key);

		return dictionary != null && dictionary.ContainsKey(key);
	}


	public void Add(object key, TorriMex.Studio.Property.PropertyBase property)
	{
		GetDictionaryByKey(key).Add(key, property);
	}


	public bool TryGetValue(object key, out TorriMex.Studio.Property.PropertyBase value)
	{
		// Set before the lookup so the out parameter is null when no dictionary claims the key and
		// the short-circuit skips the inner TryGetValue.
		value = null;
		var dictionary = GetDictionaryByKey(key);

		return dictionary != null && dictionary.TryGetValue(key, out value);
	}


	public bool UpdateValue(object key, TorriMex.Studio.Property.PropertyBase value)
	{
		return GetDictionaryByKey(key).UpdateValue(key, value);
	}


	public bool Remove(object key)
	{
		return GetDictionaryByKey(key).Remove(key);
	}


	public bool SupportsProperty(object key)
	{
		// Claims every key, so the real decision about a key is left to the inner dictionaries.
		return true;
	}


	public IPropertyFactory GetPropertyFactory(object key)
	{
		return GetDictionaryByKey(key).GetPropertyFactory(key);
	}
}
}
