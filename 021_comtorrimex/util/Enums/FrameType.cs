namespace com.torrimex.util
{
    /// <summary>
    /// FrameType values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum FrameType
    {
        StdSubform = 0,
        Frame = 1,
        FRAME_SET = 2,
    }
}
