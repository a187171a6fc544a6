namespace TorriMex.Studio
{
    /// <summary>
    /// An assembly chosen in the Add Reference dialog, by its file path.
    /// </summary>
    public delegate void ComponentSelectedDelegate(string fileName);
}
