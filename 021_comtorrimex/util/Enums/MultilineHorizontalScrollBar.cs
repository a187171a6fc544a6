namespace com.torrimex.util
{
    /// <summary>
    /// MultilineHorizontalScrollBar values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names.
    /// </summary>
    public enum MultilineHorizontalScrollBar
    {
        MULTILINE_SCROLLBAR_WORD_WRAP = 0,
        MULTILINE_SCROLLBAR_CLIP = 1,
        NONE = 2,
    }
}
