namespace Torrimex.iBolt.Common.UIRefresh
{
    /// <summary>
    /// A view that is refreshed when the data it shows changes.
    /// </summary>
    public interface IUIsubscriber
    {
    }

    /// <summary>
    /// Picks the subscribers that a RefreshEventArgs refreshes.
    /// </summary>
    public interface IUIRefreshStrategy
    {
        bool ShouldRefresh(IUIsubscriber subscriber);
    }
}
