/*
 * Plain settable flags describing a commit-edit request: forced, successful, and triggered by Tab
 * or an accept command.
 */
namespace TorriMex.Common.Utils
{
    public class CommitEditCommandParameters
    {
        public bool Forced { get; set; }
        public bool IsSuccessful { get; set; }
        public bool TriggeredByTab { get; set; }
        public bool TriggeredByAcceptCommand { get; set; }
    }
}
