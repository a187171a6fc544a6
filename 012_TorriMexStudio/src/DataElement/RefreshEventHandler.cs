/*
 * Parameterless signature used by IDesignerComponentData's RefreshProperties event.
 */
namespace TorriMex.Studio.DataElement
{
	public delegate void RefreshEventHandler();
}
