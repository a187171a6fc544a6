/*
 * Builds a JumpToRowScreen bound to a fresh JumpToRowData for the given view model, so each dialog
 * starts at row 0.
 */
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.JumpToRow
{
    public class JumpToRowScreenFactory
    {
        public static JumpToRowScreen GetJumpToRowScreen(IMultipleElementManagerViewModel MultipleElementManagerViewModel)
        {
            return new JumpToRowScreen(new JumpToRowData(MultipleElementManagerViewModel));
        }
    }
}
