using TorriMex.Studio.Forms;

namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// A view that takes the studio's commands (Help, CreateLine ...) while it has the focus.
    /// </summary>
    public interface IVsCommandHandler
    {
        bool CanExec(CommandType command);
        void HandleCommand(CommandType command);
    }
}
