namespace TorriMex.Integration.UserComponents.Interfaces
{
    /// <summary>
    /// Used for identifying a base class.
    /// </summary>
    public interface IMagicType
    {
        /// <summary>
        /// Returns the string representation of the value.
        /// </summary>
        string ToString();
    }
}
