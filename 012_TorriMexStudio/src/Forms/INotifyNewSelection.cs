/*
 * Raises NewSelection through a NewSelectionEventHandler.
 */
namespace TorriMex.Studio.Forms
{
	public interface INotifyNewSelection
	{
		event NewSelectionEventHandler NewSelection;

	}
}
