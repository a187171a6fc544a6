namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Holds the checker message severity.
    /// </summary>
    public enum ErrorCategory
    {
        /// <summary>Error</summary>
        Error = 0,

        /// <summary>Warning</summary>
        Warning = 1,

        /// <summary>Message</summary>
        Message = 2,

        /// <summary>None</summary>
        None = 9
    }
}
