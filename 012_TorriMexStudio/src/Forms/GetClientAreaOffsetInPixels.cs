/*
 * Returns a pixel offset for a given axis and isn.
 */
namespace TorriMex.Studio.Forms
{
    using com.torrimex.util;

    public delegate int GetClientAreaOffsetInPixels(Axis axis,int isn);
}
