/*
 * Renders a form preview at device size and captures the result as a bitmap. Refresh stores the
 * form, size and designer components, then chooses the Android control factory for ANDROID and the
 * iOS factory for any other OS. It sets the shared PreviewForm.Platform, resizes the control and
 * repaints it at once, so OnPaint runs MobilePreviewRenderer.Render. The painted control is then
 * copied into a new bitmap owned by the caller.
 */
using TorriMex.Studio.Program.Forms;
using com.torrimex.util;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm;

namespace TorriMex.Studio.Program.MobilePreview
{
	public class MobilePreviewRendererControl : PictureBox
	{
		private FormData formData;

		private int deviceWidthOnWindows;

		private int deviceHeightOnWindows;

		private ComponentCollection designerComponentCollection;

		private MobilePreviewRenderer mobilePreviewRenderer = new MobilePreviewRenderer();

		private PreviewAndroidControlFactory previewAndroidControlFactory = new PreviewAndroidControlFactory();

		private PreviewiOSControlFactory previewiOSControlFactory = new PreviewiOSControlFactory();

		public MobilePreviewRendererControl()
		{
		}

		/// <summary>
		/// Draws from the fields Refresh stored. Before the first Refresh, those are null and zero.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			mobilePreviewRenderer.Render(formData, deviceWidthOnWindows, deviceHeightOnWindows, pe.Graphics, designerComponentCollection, this);
		}

        public Bitmap Refresh(FormData formData, int deviceWidthOnWindows, int deviceHeightOnWindows, OSType osPlatform, ComponentCollection designerComponentCollection)
		{
			Bitmap resultBitmap = null;
			this.formData = formData;
			this.deviceWidthOnWindows = deviceWidthOnWindows;
			this.deviceHeightOnWindows = deviceHeightOnWindows;
			this.designerComponentCollection = designerComponentCollection;

			// Any OS value other than ANDROID uses the iOS factory.
			if (osPlatform == OSType.ANDROID)
				mobilePreviewRenderer.PreviewControlFactory = previewAndroidControlFactory;
			else
				mobilePreviewRenderer.PreviewControlFactory = previewiOSControlFactory;

			// A static setting, so it applies to every PreviewForm, not just this control.
			PreviewForm.Platform = osPlatform;
			Size = new System.Drawing.Size(deviceWidthOnWindows, deviceHeightOnWindows);
			// Control.Refresh forces an immediate synchronous repaint, so the content is current
			// before DrawToBitmap copies it.
			Refresh();

			// A zero or negative dimension returns null instead of creating a bitmap.
			if(deviceWidthOnWindows > 0 && deviceHeightOnWindows > 0)
			{
                resultBitmap = new Bitmap(deviceWidthOnWindows, deviceHeightOnWindows);
				DrawToBitmap(resultBitmap, new Rectangle(0, 0, deviceWidthOnWindows, deviceHeightOnWindows));
			}

			return resultBitmap;
		}
    }
}
