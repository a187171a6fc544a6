/*
 * Draws the Android form's title bar caption: the form name in Arial, vertically centred and
 * left-aligned, inset 10 pixels from the title bar's left edge.
 */
using System.Drawing;
using Controls.com.torrimex.controls;
using Controls.com.torrimex.support;
using com.torrimex.controls;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm
{
	/// <summary>
	/// Represents android forms
	/// </summary>
	internal class PreviewLogicalAndriodForm: PreviewLogicalForm
	{
		public PreviewLogicalAndriodForm(FormData formData, Size deviceSize)
			: base(null, formData, deviceSize)
		{
		}

		protected override void PaintTitleBarForeGround (Graphics graphics, Rectangle rect)
		{
			FontDescription titleCaptionFont = new FontDescription (ArialFont);
			// The text comes from the base form's FormName and the colour from
			// TitleBarForeGroundColor.
			ControlRenderer.PrintText (graphics, new Rectangle (rect.Left + 10, rect.Top, rect.Width, rect.Height), TitleBarForeGroundColor, titleCaptionFont, FormName, false, ContentAlignment.MiddleLeft, true, true, true, false, false, true, 0, false, false);
		}
	}
}
