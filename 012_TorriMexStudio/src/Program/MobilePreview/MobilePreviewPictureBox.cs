/*
 * Paints a phone frame bitmap and the rendered form bitmap, both scaled by ScalingFactor, when the
 * background is drawn. Configure supplies the scale, the control bounds and the image builder, and
 * marks the frame for rebuilding. Refresh must follow Configure: it rebuilds the frame only when
 * marked, then renders the form at the builder's MagicFormSize through a
 * MobilePreviewRendererControl. It swaps in the new bitmap, disposes the old one and invalidates
 * the control.
 */
using System.Drawing;
using System.Windows.Forms;
using TorriMex.Studio.Program.Forms;
using com.torrimex.util;
using System.ComponentModel;
using TorriMex.Studio.Program.MobilePreview.Frame;

namespace TorriMex.Studio.Program.MobilePreview
{
	public class MobilePreviewPictureBox : PictureBox
	{
		public double ScalingFactor
		{
			get;
			private set;
		}

		private Bitmap bitmap;

		private Bitmap frameBitmap;

		/// <summary>
		/// Starts true so the first Refresh builds the frame, and is set again by every Configure
		/// call.
		/// </summary>
		private bool frameBitmapRebuildNeeded = true;

		private MobilePreviewRendererControl mobilePreviewRendererControl = new MobilePreviewRendererControl();

		private MobilePhoneImageBuilder mobilePhoneImageBuilder;

		public MobilePreviewPictureBox()
		{
			DoubleBuffered = true;

			ScalingFactor = 1;
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);

			// The form bitmap is only set in Refresh, which already used mobilePhoneImageBuilder,
			// so the builder is non-null whenever this branch runs.
			if(bitmap != null)
			{
				// The transform applies to both draws below, so the frame and the form offset are
				// given in unscaled frame coordinates.
				pevent.Graphics.ScaleTransform((float)ScalingFactor, (float)ScalingFactor);

				if(frameBitmap != null)
					pevent.Graphics.DrawImage(frameBitmap, 0, 0);

				var drawingBounds = mobilePhoneImageBuilder.MagicFormLocation;
				pevent.Graphics.DrawImage(bitmap, drawingBounds.X, drawingBounds.Y);
			}
		}
		
		internal void Configure(double scalingFactor, MobilePhoneImageBuilder mobilePhoneImageBuilder, Rectangle pictureBoxBounds)
		{
			ScalingFactor = scalingFactor;

			Bounds = pictureBoxBounds;
			this.mobilePhoneImageBuilder = mobilePhoneImageBuilder;

			// A new scale or builder can change the frame, so it is rebuilt lazily on the next
			// Refresh rather than here.
			frameBitmapRebuildNeeded = true;
		}
		
		internal void Refresh(FormData formData, int deviceWidthOnWindows, int deviceHeightOnWindows, OSType platform, ComponentCollection designerComponentCollection)
		{
			UpdateFrameBitmap(deviceWidthOnWindows, deviceHeightOnWindows);

			// The old bitmap is disposed only after the new one is assigned, so painting never
			// meets a disposed form bitmap.
			var oldFormBitmap = bitmap;
			bitmap = mobilePreviewRendererControl.Refresh(formData, mobilePhoneImageBuilder.MagicFormSize.Width, mobilePhoneImageBuilder.MagicFormSize.Height, platform, designerComponentCollection);

			if(oldFormBitmap != null)
				oldFormBitmap.Dispose();

			Invalidate();
		}

		private void UpdateFrameBitmap(int deviceWidthOnWindows, int deviceHeightOnWindows)
		{
			if(frameBitmapRebuildNeeded)
			{
				// The flag is cleared first, so the frame is rebuilt at most once per Configure,
				// whatever the device size passed later.
				frameBitmapRebuildNeeded = false;

				if(frameBitmap != null)
					frameBitmap.Dispose();

				if(mobilePhoneImageBuilder != null)
				{
					mobilePhoneImageBuilder.DeviceSize = new Size(deviceWidthOnWindows, deviceHeightOnWindows);
					frameBitmap = mobilePhoneImageBuilder.BuildMobilePhoneImage();
				}
			}
		}
	}
}
