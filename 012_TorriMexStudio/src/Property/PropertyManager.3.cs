namespace TorriMex.Studio.Property
{
    /// <summary>
    /// Declares no members, so it holds no state and exposes no behaviour.
    /// </summary>
    public class PropertyManager
    {

    }
}
