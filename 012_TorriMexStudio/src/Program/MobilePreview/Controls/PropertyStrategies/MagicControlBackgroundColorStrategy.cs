/*
 * Background color strategy that keeps a color value and two flags from construction and converts
 * them through ColorUtils.GetBackgroundColor on every read.
 */
using System.Drawing;
using com.torrimex.controls;
using TorriMex.Studio.Program.MobilePreview.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
    internal class MagicControlBackgroundColorStrategy : MobilePreviewBackgroundColorStrategyBase
    {
        private int colorValue;
        /// <summary>
        /// Both flags are passed unchanged to the conversion, which handles transparency and
        /// opacity.
        /// </summary>
        private bool supportTransparency;
        private bool supportOpacity;

        public override Color BackgroundColor
        {
            get
            {
                return ColorUtils.GetBackgroundColor(colorValue, supportTransparency, supportOpacity);
            }
        }

        public MagicControlBackgroundColorStrategy(int colorValue, bool supportTransparency, bool supportOpacity)
        {
            this.colorValue = colorValue;
            this.supportTransparency = supportTransparency;
            this.supportOpacity = supportOpacity;
        }
    }
}
