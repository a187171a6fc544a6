/*
 * Sorts the selected items by their index with the collection's SortByIndex and passes the result
 * to its SepereateRange, returning the lists that call produces. The builder only holds the
 * collection and the selection.
 */
using System.Collections;
using System.Collections.Generic;

using TorriMex.Studio.DataElement;


namespace TorriMex.Studio.Utils
{
    class ConsequtireRangesBuilder
    {
        private DataElementCollection DataElementCollection;
        IList selectedItems;

        public ConsequtireRangesBuilder(DataElementCollection DataElementCollection, IList selectedItems)
        {
            this.DataElementCollection = DataElementCollection;
            this.selectedItems = selectedItems;
        }
        public List<IList> BuildRanges()
        {
            return DataElementCollection.SepereateRange(DataElementCollection.SortByIndex(selectedItems));
        }

    }
}
