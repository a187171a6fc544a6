/*
 * Draws the iOS form's title bar: when the form data enables the system menu, two DarkCyan lines
 * spanning a 10-pixel square are drawn near the left, and the caption, centred on the whole bar,
 * is clipped so it stays clear of them.
 */
using System.Drawing;
using Controls.com.torrimex.controls;
using Controls.com.torrimex.support;
using com.torrimex.controls;
using com.torrimex.util;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm
{
	/// <summary>
	/// Represents iOS forms
	/// </summary>
	internal class PreviewLogicaliOSForm: PreviewLogicalForm
	{
		private const int SYSTEM_MENU_SIZE = 10; 
		private const int TITLE_BAR_SYSTEM_MENU_TOP_OFFSET = 7;
		private const int TITLE_BAR_TEXT_OFFSET = 5;
		/// <summary>
		/// Read once from the form data in the constructor.
		/// </summary>
		private bool ShowSystemMenu { get; set; }

		public PreviewLogicaliOSForm(FormData formData, Size deviceSize): base(null, formData, deviceSize)
		{
			ShowSystemMenu = formData.PropList.SystemMenu;
		}

		protected override void PaintTitleBarForeGround (Graphics graphics, Rectangle rect)
		{
			var textRect = rect;
			if (ShowSystemMenu)
			{
				int systemMenuLeft = rect.Left + SYSTEM_MENU_SIZE;
				int systemMenuTop = rect.Top +  TITLE_BAR_SYSTEM_MENU_TOP_OFFSET;
				// With rect at 0,0 the lines run from (10,7) to (20,17) and from (10,17) to
				// (20,7), the square's two diagonals.
				ControlRenderer.PaintLineForeGround(graphics, Color.DarkCyan, ControlStyle.NORMAL, 1, CtrlLineType.Horizontal, new Point(systemMenuLeft, systemMenuTop), new Point(systemMenuLeft + SYSTEM_MENU_SIZE, systemMenuTop + SYSTEM_MENU_SIZE), 1);
				ControlRenderer.PaintLineForeGround(graphics, Color.DarkCyan, ControlStyle.NORMAL, 1, CtrlLineType.Horizontal, new Point(systemMenuLeft, systemMenuTop + SYSTEM_MENU_SIZE), new Point(systemMenuLeft + SYSTEM_MENU_SIZE, systemMenuTop), 1);

				var textLeft = systemMenuLeft + SYSTEM_MENU_SIZE + TITLE_BAR_TEXT_OFFSET;
				// A bar 200 wide gives textLeft 25 and textWidth 200 - 25 - 5 = 170.
				var textWidth = rect.Width - textLeft - TITLE_BAR_TEXT_OFFSET;
				textRect = new Rectangle(textLeft, rect.Top, textWidth, rect.Height);
			}

			graphics.SetClip (textRect);
			FontDescription titleCaptionFont = new FontDescription (ArialFont);
			// Text is laid out over the full rect so it stays centred on the bar; only the clip
			// set above trims what falls outside textRect.
			ControlRenderer.PrintText (graphics, rect, TitleBarForeGroundColor, titleCaptionFont, FormName, false, ContentAlignment.MiddleCenter, true, true, true, false, false, true, 0, true, false);
			// Reset so later painting on the same Graphics is not clipped.
			graphics.ResetClip ();
		}
	}
}
