/*
 * Exposes read-write comment text on an element.
 */
namespace TorriMex.Studio.DataElement {
	public interface IComment {
		string Comment { get; set; }
	}
}
