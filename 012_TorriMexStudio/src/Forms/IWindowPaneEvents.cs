/*
 * Pane callback invoked when the window pane closes.
 */
namespace TorriMex.Studio.Forms
{
    public interface IWindowPaneEvents
    {
        void OnClose();
    }
}
