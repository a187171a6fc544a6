namespace TorriMex.Integration.UserComponents.Interfaces
{
    /// <summary>
    /// Various types of cancelable artifact actions
    /// </summary>
    public enum ArtifactActionType
    {
        /// <summary>
        /// Artifacts - delete a file
        /// </summary>
        DeleteFile = 0,

        /// <summary>
        /// Artifacts - save file as or move a file
        /// </summary>
        MoveFile = 1,

        /// <summary>
        /// Artifacts - delete a folder
        /// </summary>
        DeleteFolder = 2,

        /// <summary>
        /// Artifacts - save file as or move a folder
        /// </summary>
        MoveFolder = 3
    }

}
