/*
 * Raises ItemPicked with ItemPickedEventArgs when an item is picked.
 */
namespace TorriMex.Studio.Forms
{
    using System;

    public interface INotifyItemPicked
    {
        event EventHandler<ItemPickedEventArgs> ItemPicked;
    }
}
