namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Interface to manage a checker results.
    /// </summary>
    public class CheckerMessage
    {
        /// <summary>
        /// Gets or sets the ID of the property the checker message related to.
        /// </summary>
        public int PropertyID { get; set; }


        /// <summary>
        /// Gets or sets the display name of the property the checker message related to.
        /// </summary>
        public string PropertyDisplayName { get; set; }


        /// <summary>
        /// Gets or sets the checker error message.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the checker message severity.
        /// </summary>
        public ErrorCategory Severity { get; set; }

    }
}
