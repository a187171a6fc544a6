/*
 * Edit state of an items control proxy: whether editing, the edited item, and begin, cancel and
 * commit notifications.
 */
namespace TorriMex.Common.Controls.Proxies
{
    public interface IEditingItemsControlProxy
    {
        bool IsEditing { get; }

        object CurrentEdit { get; }

        void NotifyBeginEdit();

        void NotifyCancelEdit();

        void NotifyCommitEdit();
    }
}
