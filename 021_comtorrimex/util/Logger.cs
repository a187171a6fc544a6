using System;

namespace com.torrimex.util
{
    /// <summary>
    /// The runtime's logger; its callers ask, by level, whether a message would be written.
    /// </summary>
    public class Logger
    {
        /// <summary>Log levels, from nothing to the most detailed.</summary>
        public enum LogLevels
        {
            None,
            Fatal,
            Error,
            Warning,
            Info,
            Debug
        }
    }
}
