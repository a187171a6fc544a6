using System;

namespace TorriMex.Studio.Program.MobilePreview.Controls
{
    /// <summary>
    /// Represents an exception that occurs during the execution of a mobile preview control.
    /// </summary>
    internal class PreviewControlException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewControlException" /> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public PreviewControlException(string message) : base(message)
        {
        }
    }
}
