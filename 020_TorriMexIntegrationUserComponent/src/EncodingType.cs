namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Holds the data encoding types.
    /// </summary>
    public enum EncodingType
    {
        /// <summary>ANSI</summary>
        Ansi = 0,

        /// <summary>UNICODE</summary>
        Unicode = 1,

        /// <summary>Binary</summary>
        Binary = 2
    }
}
