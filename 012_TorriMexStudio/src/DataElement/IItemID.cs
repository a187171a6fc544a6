/*
 * Internal contract that exposes a read-only string identifier for an item.
 */
namespace TorriMex.Studio.DataElement {
	internal interface IItemID {
		string ID { get; }
	}
}
