namespace TorriMex.Common.VisualStudio.Controls
{
    /// <summary>
    /// Gets a key before the editor; returns true when it handled the key.
    /// </summary>
    public interface IKeyboardHandler
    {
        bool HandleKey(System.Windows.Forms.Keys key);
    }
}
