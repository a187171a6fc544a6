/*
 * Border settings for native-styled controls: a border is drawn only for group controls whose
 * property list has a non-zero mobile border width, and then always black with width 1, whatever
 * width or colour the properties hold.
 */
using System.Drawing;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewGroup;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
	internal class NativeControlBorderStrategy : IMobilePreviewBorderStrategy
	{
		private IPreviewControl control;

		private MagicPropList propList;
		public bool ShouldDrawBorder {
			get { return control is PreviewLogicalGroupControl && propList.MobileBorderWidth != 0; }
		}

		public Color BorderColor {
			get { return System.Drawing.Color.Black; }
		}

		public ulong MobileBorderWidth {
			get { return 1; }
		}

		public NativeControlBorderStrategy(IPreviewControl control, MagicPropList propList)
		{
			this.control = control;
			this.propList = propList;
		}
	}
}
