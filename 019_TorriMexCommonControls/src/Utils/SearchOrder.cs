/*
 * The direction of a search: first to last or last to first.
 */
namespace TorriMex.Common.Controls.Utils
{
    public enum SearchOrder
    {
        FirstToLast,
        LastToFirst
    }
}
