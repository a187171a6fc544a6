namespace com.torrimex.util
{
    /// <summary>
    /// CtrlHotspotType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum CtrlHotspotType
    {

    }
}
