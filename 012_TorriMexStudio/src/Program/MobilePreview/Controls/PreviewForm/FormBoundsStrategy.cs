/*
 * Computes rectangles for a full-screen preview form, always anchored at the origin, from the
 * logical size, the design rectangle and the device size.
 */
using System;
using System.Drawing;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm
{
	public class FormBoundsStrategy : IBoundsStrategy
	{
		private bool showTitleBar;

		public FormBoundsStrategy(bool showTitleBar)
		{
			this.showTitleBar = showTitleBar;
		}

		public Rectangle GetInitalRect (Point logicalSize, Rectangle designRect, Size deviceSize)
		{
			// Design 300x500 with logical 320x480 gives 320x500.
			return new Rectangle (0, 0, Math.Max (designRect.Width, logicalSize.X), Math.Max (designRect.Height, logicalSize.Y));
		}

		public Rectangle GetDisplayRect (Point logicalSize, Rectangle designRect, Size deviceSize)
		{
			int width;
			// An overflowing design falls back to the device size: device 360x640, logical 320x480
			// and design 300x500 give width max(320,360)=360 and height 640.
			if (designRect.Width > logicalSize.X)
			{
				width = deviceSize.Width;
			}
			else
			{
				width = Math.Max (logicalSize.X, deviceSize.Width);
			}

			int height;
			if (designRect.Height > logicalSize.Y)
			{
				height = deviceSize.Height;
			}
			else
			{
				height = Math.Max (logicalSize.Y, deviceSize.Height);
			}

			if (showTitleBar)
			{
				height = height - PreviewLogicalForm.TITLE_BAR_HEIGHT;
			}

			return new Rectangle (0, 0, width, height);
		}
	}
}
