namespace TorriMex.Studio.Program.Forms
{
    /// <summary>
    /// Holds the data that is shown in the folder browser dialog.
    /// </summary>
    internal class FolderBrowserDialogData
    {
        /// <summary>
        /// Text shown as the folder dialog's description.
        /// </summary>
        internal string description;

        public FolderBrowserDialogData(string description)
        {
            this.description = description;
        }
    }
}
