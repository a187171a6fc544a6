/*
 * Callback type that takes one object argument and returns an object result.
 */
namespace TorriMex.Studio.Utils
{
    public delegate object DoWorkDelegate(object data);
}
