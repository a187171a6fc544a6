/*
 * Exposes a read-write component global ISN on an item.
 */
namespace TorriMex.Studio.DataElement {
	public interface IComponentExposedItem {
		int ComponentGlobalIsn { get; set; }
	}
}
