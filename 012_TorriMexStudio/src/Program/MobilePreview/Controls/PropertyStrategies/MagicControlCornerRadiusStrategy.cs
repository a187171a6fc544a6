/*
 * Holds a fixed corner radius given at construction and returns it unchanged.
 */
namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
    internal class MagicControlCornerRadiusStrategy : IMobilePreviewCornerRadiusStrategy
    {
        ulong cornerRadius;

        public ulong CornerRadius { get { return cornerRadius; } }

        public MagicControlCornerRadiusStrategy(ulong cornerRadius)
        {
            this.cornerRadius = cornerRadius;
        }
    }
}
