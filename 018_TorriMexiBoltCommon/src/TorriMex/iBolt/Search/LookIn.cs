namespace TorriMex.iBolt.Search
{
    /// <summary>
    /// Where a text search looks.
    /// </summary>
    public enum LookIn
    {
    }
}
