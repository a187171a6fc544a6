using System;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.support;
using TorriMex.Studio.Environment;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Utils
{
    /// <summary>
    /// Provides utility methods for handling images in the 'Mobile design preview'.
    /// </summary>
    public class PreviewImageUtils
    {
        /// <summary>
        /// Gets an image based on the image file name decoded in MagicImageId.
        /// </summary>
        /// <param name="fileName">The image file name.</param>
        /// <param name="imageRectangle">The relevant rectangle.</param>
        /// <param name="useSelectedImageIndex">Whether to use the selected image index.</param>
        /// <returns>The display image.</returns>
        public static Image GetDisplayImage(string fileName, Rectangle imageRectangle, bool useSelectedImageIndex)
        {
            // Returns null when the file name is empty or the image fails to load.
            Image imageToDraw = null;
            Image image = null;
            if (!String.IsNullOrEmpty(fileName))
            {
                image = ImageLoader.LoadImage(fileName, false);
                if (image != null)
                {
                    // Determine image number
                    int imageIndex = useSelectedImageIndex ? 1 : 3;

                    // The width of a single image (down casting acceptable because image width should be less then int range for sure)
                    int singleImageWidth = image.Width / StudioEnvironment.EnvironmentItem.PushButtonImagesNumber;

                    // Extract the relevant image from the image.
                    Rectangle srcRectangle = new Rectangle(imageIndex * singleImageWidth, 0, singleImageWidth, image.Height);
                    // Scale the image.
                    imageToDraw = ImageUtils.GetScaledImage(image, imageRectangle.Width, imageRectangle.Height, srcRectangle);
                }
            }

            return imageToDraw;
        }

        /// <summary>
        /// Calculates the drawing destination rectangle and the source location (if needed) according to control's image style property and image size.
        /// </summary>
        /// <param name="imageStyle">Determines how to deal with the image size to draw.</param>
        /// <param name="controlRectangle">Contains dimensions of the control that hold the image.</param>
        /// <param name="imageSize">Contains the original size of the image.</param>
        /// <param name="destinationRectangle">The relevant drawing dimensions.</param>
        /// <param name="sourceLocation">The image relevant source location.</param>
        public static void GetImageDrawingInformation(com.torrimex.util.CtrlImageStyle imageStyle, Rectangle controlRectangle, Size imageSize, out Rectangle destinationRectangle, out Point sourceLocation)
        {
            // The source is read from the origin unless an original-size style below centres a
            // crop.
            sourceLocation = new Point(0, 0);

            if (imageStyle == com.torrimex.util.CtrlImageStyle.ORIGINAL_SIZE_CLIP_IF_TOO_BIG || imageStyle == com.torrimex.util.CtrlImageStyle.ORIGINAL_SIZE_JUSTIFY_IF_TOO_BIG)
            {
                // Where to draw on screen
                int x = controlRectangle.X + Math.Max(0, (controlRectangle.Width - imageSize.Width) / 2);
                int y = controlRectangle.Y + Math.Max(0, (controlRectangle.Height - imageSize.Height) / 2);

                destinationRectangle = new Rectangle(x, y, Math.Min(imageSize.Width, controlRectangle.Width), Math.Min(imageSize.Height, controlRectangle.Height));

                // Start grab from here
                sourceLocation.X = Math.Max(0, (imageSize.Width - controlRectangle.Width) / 2);
                sourceLocation.Y = Math.Max(0, (imageSize.Height - controlRectangle.Height) / 2);
            }
            else
            {
                // Other styles place the image at the control's top-left at its given size, with
                // no centring.
                destinationRectangle = new Rectangle(controlRectangle.X, controlRectangle.Y, imageSize.Width, imageSize.Height);
            }
        }
    }
}
