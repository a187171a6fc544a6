namespace com.torrimex.util
{
    /// <summary>
    /// CallUdpConvention values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum CallUdpConvention
    {
        UDP_CALL_DOTNET_CONVENTION = 0,
    }
}
