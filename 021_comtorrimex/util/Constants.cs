namespace com.torrimex.util
{
    /// <summary>
    /// Window message numbers the controls send.
    /// </summary>
    public static class Constants
    {
        /// <summary>EM_SETCHARFORMAT (WM_USER + 68): sets the character format of a rich edit control.</summary>
        public const int EM_SETCHARFORMAT = 0x0444;
    }
}
