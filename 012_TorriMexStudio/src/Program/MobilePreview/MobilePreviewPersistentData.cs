namespace TorriMex.Studio.Program.MobilePreview
{
    /// <summary>
    /// This class should only be used as a container for mobile preview persistent data
    /// Disclaimer: we keep the repetition of the Get + Set to easily integrate this class with Json
    /// </summary>
    public class MobilePreviewPersistentData
    {
        public string DeviceName{ get; set; }
        public string Orientation{ get; set; }
        public bool IsFitToPane{ get; set; }
        public int PreviewZoomPercentage { get; set; }
        /// <summary>
        /// Orientation is a free string. Nothing here restricts which values it may hold.
        /// </summary>
        public MobilePreviewPersistentData(string deviceName, string orientation, bool isFitToPane, int previewZoomPercentage)
        {
            DeviceName = deviceName;
            Orientation = orientation;
            IsFitToPane = isFitToPane;
            PreviewZoomPercentage = previewZoomPercentage;
        }
    }
}
