/*
 * Foreground color strategy that keeps one color value from construction and converts it through
 * ColorUtils.GetForegroundColor each time the color is read.
 */
using System.Drawing;
using TorriMex.Studio.Program.MobilePreview.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
    internal class MagicControlForegroundColorStrategy : MobilePreviewForegroundColorStrategyBase
    {
        private int colorValue;

        public override Color ForegroundColor
        {
            get
            {
                return ColorUtils.GetForegroundColor(colorValue);
            }
        }

        public MagicControlForegroundColorStrategy(int colorValue)
        {
            this.colorValue = colorValue;
        }
    }
}
