using TorriMex.Studio.Forms;

namespace TorriMex.Studio
{
    /// <summary>
    /// Ids of the form designer's context menu commands, in the studio's command set.
    /// </summary>
    internal static class PkgCmdIDList
    {
        public const int cmdidGetAsHtml = (int)StudioCommand.GenerateControlHTML;
        public const int cmdidGetChildrenAsHtml = (int)StudioCommand.GenerateControlHTMLWithChildren;
        public const int cmdidVariableChangetBrkPoint = (int)StudioCommand.CreateVariableChange;

        /// <summary>
        /// The create command that zooms into the new handler.
        /// </summary>
        public const int childGoto = (int)StudioCommand.CreateEventZoom;
    }
}
