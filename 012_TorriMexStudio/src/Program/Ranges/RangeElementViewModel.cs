/*
 * Wraps a task's range collection in the shared view model that RangePresenter binds to.
 */
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Program.Ranges
{
    public class RangeElementViewModel : MultipleElementManagerViewModel
    {
        public RangeElementViewModel(MultipleElementManager mem)
            :base(mem)
        {
        }
    }
}
