/*
 * Receives a new selection as a non-generic IList.
 */
namespace TorriMex.Studio.Forms
{
    using System.Collections;

    public delegate void SelectableItemsDelegate(IList newSelection);
}
