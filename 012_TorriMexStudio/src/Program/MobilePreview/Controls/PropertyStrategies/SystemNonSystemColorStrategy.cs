/*
 * Resolves colours from a colour value, returning the given default whenever the colour item is
 * missing or counts as a system colour.
 */
using System.Drawing;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.MobilePreview.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
	internal class SystemNonSystemColorStrategy
	{
		public SystemNonSystemColorStrategy()
		{
		}
		public Color BackgroundColor (long colorValue, Color defaultColor, bool supportTransparency, bool supportOpacity)
		{
			var backColor = defaultColor;
			ColorItem colorItem = ColorUtils.GetColorItem (colorValue);
			// Only a found, non-system item replaces the default.
			if (colorItem != null && !colorItem.IsSystemBackgroundColor)
			{
				backColor = colorItem.GetBackColor (supportTransparency, supportOpacity);
			}

			return backColor;
		}

		public Color ForegroundColor (long colorValue, Color defaultColor, bool considerSystemForegroundBehavior = false)
		{
			var foreColor = defaultColor;
			ColorItem colorItem = ColorUtils.GetColorItem (colorValue);
			// With the flag set, the item's system-foreground status decides; otherwise its
			// system-background status does, as in BackgroundColor.
			bool checkIfSystemColor = colorItem != null && (considerSystemForegroundBehavior ? colorItem.IsSystemForegroundColor : colorItem.IsSystemBackgroundColor);

			if (colorItem != null && !checkIfSystemColor)
			{
				foreColor = colorItem.GetForeColor ();
			}

			return foreColor;
		}
	}
}
