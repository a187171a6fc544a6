namespace com.torrimex.util
{
    /// <summary>
    /// The split layouts of a frame set, as the frames layout dialog lists them; 0 stands for no
    /// layout.
    /// </summary>
    public enum FrameLayoutTypes : ushort
    {
        HorizSplitCenter = 1,
        HorizSplitLeft = 2,
        HorizSplitRight = 3,
        VerticalSplitCenter = 4,
        VerticalSplitLeft = 5,
        VerticalSplitRight = 6,
    }
}
