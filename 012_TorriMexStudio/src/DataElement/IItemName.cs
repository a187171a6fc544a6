/*
 * Internal contract that exposes a read-only string name for an item.
 */
namespace TorriMex.Studio.DataElement {
	internal interface IItemName {
		string Name { get; }
	}
}
