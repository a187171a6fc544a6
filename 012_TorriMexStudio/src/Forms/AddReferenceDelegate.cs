/*
 * Parameterless event type for IAddReferenceProvider's AddReference event.
 */
namespace TorriMex.Studio.Forms
{
    public delegate void AddReferenceDelegate();
}
