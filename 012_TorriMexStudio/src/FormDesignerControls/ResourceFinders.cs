// The toolbox bitmaps of the designer controls: ToolboxBitmapAttribute reads the image named
// "TorriMex.Studio.Resources.*" from the assembly of the type it is given, prefixed by that type's
// namespace. These types stand in the global namespace, so the names are read as they are written.

internal class LineResourceFinder
{
}

internal class ShapeResourceFinder
{
}

internal class RichTextResourceFinder
{
}

internal class ResourceFinderforSubform
{
}

internal class ResourceFinderforDotNetWrapper
{
}
