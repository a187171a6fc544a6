/*
 * Read-only flag telling whether the implementer is currently editing.
 */
namespace TorriMex.Common.Controls
{
    public interface IEditState
    {
        bool IsInEdit { get; }
    }
}
