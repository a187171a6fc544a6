/*
 * Designer peer for an image button that draws one frame of a multi-frame image, scaled to the
 * button's size. The loaded image is cached and reloaded only when the file name changes.
 * Web-client forms resolve the file name through WebClientUtils and show the whole image. Other
 * forms split the image into PushButtonImagesNumber equal-width frames and use the frame at index
 * 3.
 */
using System;
using com.torrimex.controls;
using System.Drawing;
using com.torrimex.support;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Utils;
using Controls.com.torrimex;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    class DesignerImageButtonControlPeer : DesignerButtonPeer
    {
        private string ImageFileName { get; set; }
        private Image Image { get; set; }

        public DesignerImageButtonControlPeer(IDesignerComponent control)
            : base(control)
        {
        }

        protected override void SetImageFilenameProperty(object value)
        {
            Image img = null;
            string fileName = value as string;
            // If the control has zero width or height, the background is cleared, and neither the
            // cache nor ImageFileName is updated.
            if (Control.Size.Width > 0 && Control.Size.Height > 0)
            {
                if (!fileName.Equals(ImageFileName))
                {
                    string key = ImageFileName = fileName;
                    bool isRunTime = false;
                    if (ParentForm.IsWebClient)
                        key = WebClientUtils.GetImageFileName(key, ref isRunTime);
                    Image = ImageLoader.LoadImage(key, isRunTime);
                }
                if (Image != null)
                {
                    if (ParentForm.IsWebClient)
                    {
                        img = Image;
                    }
                    else
                    {
                        // The frame is chosen by index. For example, a 500-pixel-wide image with 5
                        // frames gives 100-pixel frames, so the rectangle starts at x 300 and is
                        // 100 pixels wide, with the full image height.
                        int currentPosition = 3;

                        Int32 imageDivisionWidth = Image.Width / StudioEnvironment.EnvironmentItem.PushButtonImagesNumber;
                        Rectangle rect = new Rectangle(currentPosition * imageDivisionWidth, 0, imageDivisionWidth, Image.Height);
                        img = ImageUtils.GetScaledImage(Image, Control.Size.Width, Control.Size.Height, rect);
                    }
                }
            }
            ((MgImageButton)Control).BackgroundImage = img;
        }
    }
}
