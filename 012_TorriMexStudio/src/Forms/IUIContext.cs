/*
 * Tells whether the current UI context allows zooming and editing.
 */
namespace TorriMex.Studio.Forms
{
	public interface IUIContext
	{
		bool AllowsZooming { get; }
		bool AllowsEditing { get; }
	}
}
