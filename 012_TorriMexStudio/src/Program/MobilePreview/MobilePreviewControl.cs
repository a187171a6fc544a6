/*
 * Scrollable, double-buffered WinForms control that hosts one MobilePreviewPictureBox and forwards
 * calls to it. Configure passes the scaling factor, the phone image builder and the picture box
 * bounds. Refresh passes the form data, device size, platform and designer components to redraw.
 */
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm;
using TorriMex.Studio.Program.MobilePreview.Frame;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace TorriMex.Studio.Program.MobilePreview
{
    /// <summary>
    /// This control is used to render the device's screen preview
    /// </summary>
    public class MobilePreviewControl : UserControl
    {
        private MobilePreviewPictureBox previewImageControl;

        #region Constructor
        public MobilePreviewControl()
        {
            // AutoScroll adds scroll bars when the hosted picture box is larger than the visible
            // area. DoubleBuffered reduces flicker when redrawing.
            AutoScroll = true;
            DoubleBuffered = true;


            previewImageControl = new MobilePreviewPictureBox();
            Controls.Add(previewImageControl);
        }
        #endregion

        internal void Configure(double scalingFactor, MobilePhoneImageBuilder mobilePhoneImageBuilder, Rectangle pictureBoxBounds)
        {
            previewImageControl.Configure(scalingFactor, mobilePhoneImageBuilder, pictureBoxBounds);
        }

        /// <summary>
        /// This is an overload with parameters, separate from the parameterless Control.Refresh.
        /// </summary>
        internal void Refresh(FormData formData, int deviceWidthOnWindows, int deviceHeightOnWindows, com.torrimex.util.OSType platform, ComponentCollection designerComponentCollection)
        {
            previewImageControl.Refresh(formData, deviceWidthOnWindows, deviceHeightOnWindows, platform, designerComponentCollection);
        }
    }

}
