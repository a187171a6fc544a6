namespace com.torrimex.util
{
    /// <summary>
    /// When a selection program runs. The Studio stores NOT_TO + ALWAYS as one value, so the two
    /// are separate bits.
    /// </summary>
    public enum SelprgMode
    {
        NOT_TO = 1,
        ALWAYS = 2,
    }
}
