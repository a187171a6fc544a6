/*
 * Parameterless, void callback type used to request a refresh.
 */
namespace TorriMex.Studio.Property
{
    public delegate void RefreshDelegate();
}
