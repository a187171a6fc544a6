/*
 * Places a pop-up preview form on the device, keeping the design size, either centred or at its
 * design position pushed back inside the device. GetInitalRect stores the position in fields and
 * GetDisplayRect reuses it, so GetInitalRect must run first or the display rectangle sits at 0,0.
 */
using System;
using System.Drawing;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm
{
	public class PopUpBoundsStrategy : IBoundsStrategy
	{
		private bool customStartupPosition;

		private bool showTitleBar;

		private int x, y;
		public PopUpBoundsStrategy(bool showTitleBar, bool customStartupPosition)
		{
			this.showTitleBar = showTitleBar;
			this.customStartupPosition = customStartupPosition;
		}

		public Rectangle GetInitalRect (Point logicalSize, Rectangle designRect, Size deviceSize)
		{
			int titleBarHeight = showTitleBar ? PreviewLogicalForm.TITLE_BAR_HEIGHT : 0;
			int remainingWidth = deviceSize.Width - designRect.Width;
			// The remaining space is negative when the form exceeds the device, and each use
			// clamps it to 0.
			int remainingHeight = deviceSize.Height - (designRect.Height + titleBarHeight);

			if (customStartupPosition)
			{
				x = designRect.X;
				y = designRect.Y;

				if (designRect.X + designRect.Width > deviceSize.Width)
				{
					x = Math.Max (remainingWidth, 0);
				}

				if (designRect.Y + designRect.Height > deviceSize.Height)
				{
					y = Math.Max (remainingHeight, 0);
				}
			}
			else
			{
				// Centred example: device 360x640 with design 200x300 gives x = 80.
				x = Math.Max (remainingWidth / 2, 0);
				y = Math.Max (remainingHeight / 2, 0);
			}

			return new Rectangle (x, y, designRect.Width, designRect.Height);
		}

		public Rectangle GetDisplayRect (Point logicalSize, Rectangle designRect, Size deviceSize)
		{
			int width;
			// Width stays at the design size when it fits the device, else it is the larger of
			// design and logical width.
			if (designRect.Width < deviceSize.Width)
			{
				width = designRect.Width;
			}
			else
			{
				width = Math.Max (designRect.Width, logicalSize.X);
			}

			int height;
			if (designRect.Height < deviceSize.Height)
			{
				height = designRect.Height;
			}
			else
			{
				height = Math.Max (designRect.Height, logicalSize.Y);
			}

			return new Rectangle (x, y, width, height);
		}
	}
}
