/*
 * Corner radius for native-styled controls: group controls get 10 and every other control 0,
 * ignoring any radius set in the properties.
 */
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewGroup;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
	internal class NativeControlCornerRadiusStrategy : IMobilePreviewCornerRadiusStrategy
	{
		private IPreviewControl control;

		public ulong CornerRadius {
			get
			{
				if (control is PreviewLogicalGroupControl)
					return 10;
				else
					return 0;
			}
		}

		public NativeControlCornerRadiusStrategy(IPreviewControl control)
		{
			this.control = control;
		}
	}
}
