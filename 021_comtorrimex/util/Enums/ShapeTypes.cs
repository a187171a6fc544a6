using System;

namespace com.torrimex.util
{
    /// <summary>
    /// Shapes of a shape control, one bit each: the Studio keeps the selected and the supported
    /// shapes as a ushort mask and tests members with HasFlag.
    /// </summary>
    [Flags]
    public enum ShapeTypes : ushort
    {
        ST_ROUNDED_RECTANGLE = 1,
    }
}
