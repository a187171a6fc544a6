/*
 * PrecedingItem returns null for a TaskHeader, meaning it has no preceding item. Any other header
 * item is returned as its own preceding item.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Repositories.Programs;
namespace TorriMex.Studio.DataElement
{
    public class TaskMultipleElementManagerViewModelComposite: MultipleElementManagerViewModelComposite
    {
        public override ITableElement PrecedingItem(ITableElement headerItem)
        {
            if (headerItem is TaskHeader)
            {
                return null;
            }

            return headerItem;
        }
    }
}
