namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// The kind of a ResultMessage.
    /// </summary>
    public enum MessageCode
    {
    }
}
