/*
 * Default border rules for table previews: the border is black and is drawn only when Border is
 * set and the mobile border width is nonzero.
 */
using System.Drawing;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.MobilePreview.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
    public class MobilePreviewTableBorderStrategyBase
    {
        protected MagicPropList propList;

        virtual public Color BorderColor
        {
            get { return Color.Black; }
        }

        public bool ShouldDrawBorder
        {
            get { return propList.Border && propList.MobileBorderWidth != 0; }
        }

        /// <summary>
        /// The width is always reported as 1. The property list's MobileBorderWidth only decides
        /// whether the border is drawn.
        /// </summary>
        public ulong MobileBorderWidth
        {
            get { return 1; }
        }

        public MobilePreviewTableBorderStrategyBase(MagicPropList propList)
        {
            this.propList = propList;
        }
    }
}
