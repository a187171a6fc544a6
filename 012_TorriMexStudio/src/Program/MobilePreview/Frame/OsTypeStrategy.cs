/*
 * Per-platform skin source: frame and status-bar images are required, while the navigation bar
 * builder defaults to null, meaning no navigation bar.
 */
namespace TorriMex.Studio.Program.MobilePreview.Frame
{
    abstract class OsTypeStrategy
    {
        internal abstract FrameImageDefinitions FrameImageDefinitions { get;}
        internal abstract HorizontalBarImageDefinitions StatusBarImageDefinitions { get;}

        internal virtual IElementBuilder GetNavigationBarBuilder(MobilePreviewOrientation orientation)
        {
            return null;
        }
    }
}
