/*
 * Paints a form's wallpaper image, styled to the form size, onto the form background; a null or
 * empty wallpaper path means nothing is painted.
 */
using System.Drawing;
using Controls.com.torrimex.support;
using com.torrimex.controls;
using com.torrimex.support;
using com.torrimex.util;
using TorriMex.Studio.Program.MobilePreview.Utils;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm
{
	/// <summary>
	/// Representes a strategy for PreviewForm background rendering based on Wallpaper and its style
	/// </summary>
	internal class PreviewFormWallpaperStrategy
	{
		private string wallpaper = string.Empty;
		private CtrlImageStyle wallpaperStyle;

		public PreviewFormWallpaperStrategy(string wallpaper, CtrlImageStyle wallpaperStyle)
		{
			if (!string.IsNullOrEmpty (wallpaper))
			{
				this.wallpaper = wallpaper;
			}

			this.wallpaperStyle = wallpaperStyle;
		}

		public void PaintBackground(Graphics graphics, Rectangle formRectangle)
		{
			if (!string.IsNullOrEmpty(wallpaper))
			{
				// The image is loaded and styled again on every paint call, with nothing kept
				// between calls.
				var image = ImageLoader.LoadImage (wallpaper, false);
				image = ImageUtils.GetImageByStyle(image, wallpaperStyle, formRectangle.Size, false, Size.Empty, 1);
				// A null result from styling skips drawing.
				if (image != null)
				{
					Rectangle source;
					Point location;

					// Works out which part of the styled image to draw and where, from the style
					// and the form rectangle.
					PreviewImageUtils.GetImageDrawingInformation(wallpaperStyle, formRectangle, image.Size, out source, out location);

					ControlRenderer.DrawImage(graphics, source, image, location.X, location.Y);
				}
			}
		}
	}
}
