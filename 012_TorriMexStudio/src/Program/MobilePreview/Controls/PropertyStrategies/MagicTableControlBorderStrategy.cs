/*
 * Table border strategy that replaces the base class's fixed black with the property list's border
 * color, converted through the foreground color rules; the drawing rule and width stay those of
 * the base.
 */
using System.Drawing;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.MobilePreview.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
    internal class MagicTableControlBorderStrategy : MobilePreviewTableBorderStrategyBase
    {
        override public Color BorderColor
        {
            get
            {
                return ColorUtils.GetForegroundColor(propList.BorderColor);
            }
        }

        public MagicTableControlBorderStrategy(MagicPropList propList) : base(propList)
        {
        }
    }
}
