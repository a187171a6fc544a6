/*
 * Exposes a read-only integer key for an element kept by key.
 */
namespace TorriMex.Studio.DataElement {
	public interface IDictionaryElement {
		int Key {
			get;
		}
	}
}
