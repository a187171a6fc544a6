using TorriMex.Studio.Forms;

namespace Studio.VSIntegration.Helpers
{
    /// <summary>
    /// Studio commands looked up among the IDE's commands by id.
    /// </summary>
    internal enum ExCommand
    {
        ZOOM = (int)StudioCommand.Zoom
    }
}
