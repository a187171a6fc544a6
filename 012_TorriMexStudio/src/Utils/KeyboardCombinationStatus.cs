/*
 * Three states of a keyboard combination, with Empty as the default zero value.
 */
namespace TorriMex.Studio.Utils
{
    public enum KeyboardCombinationStatus
    {
        Empty,
        Incomplete,
        Complete
    };
}
