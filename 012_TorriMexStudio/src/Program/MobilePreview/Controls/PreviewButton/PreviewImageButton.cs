/*
 * Image button preview. Once the designer control's background image is captured, the image is
 * drawn in place of the normal background, and the foreground is painted on top in both cases.
 */
using System.Drawing;
using com.torrimex.controls;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using System.Windows.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewButton
{
	internal class PreviewImageButton : PreviewButton
	{
		private Image displayImage;

		public PreviewImageButton(ControlData controlData) : base(controlData)
		{

		}

		public override void DoPaint(Graphics graphics, Color backgroundColor, Color foregroundColor, bool keepColor)
		{
			// displayImage stays null until SetPreviewControlProperties runs, so a paint before
			// then falls back to the regular background.
			if (displayImage == null)
			{
				PaintBackground(graphics, getRectangle(), backgroundColor, foregroundColor, keepColor);
			}
			else
			{
				DrawImage(graphics);
			}

			PaintForeground(graphics, getRectangle(), foregroundColor);
		}

		public override void SetPreviewControlProperties(Control control)
		{
			base.SetPreviewControlProperties(control);
			// The cast throws if the designer control is not a DesignerImageButton.
			displayImage = ((DesignerImageButton)control).BackgroundImage;
		}

		private void DrawImage(Graphics graphics)
		{
			Rectangle rect = getRectangle();
			ControlRenderer.DrawImage(graphics, rect, displayImage, 0, 0);
		}
	}
}
