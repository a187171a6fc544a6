/*
 * Operations for setting the selected index, reading the multi-marked items and reducing
 * multi-selection to the current item.
 */
using System.Collections;

namespace TorriMex.Common.Controls.Extensibility
{
    public interface IDragAndDropSelectedItems
    {
        void SetSelectedIndex(int selectIndex);
        IList GetSelectedItemsForMultiMark();
        void CleanMultiSelectionAndSelectCurrentItem();
    }
}
