using System;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.support;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Utils
{
    /// <summary>
    /// Object that loads images and resources in the studio.
    /// </summary>
    class ImageLoader : IImageLoader
    {
        private const int DEFAULT_IMAGE_WIDTH = 16;

        #region Public Members

        /// <summary>
        /// Logical names in the file name are translated before loading.
        /// </summary>
        internal static Image LoadImage(string fileName, bool isWebUrl = false)
        {
            return ImageUtils.LoadImage(StudioEnvironment.LogicalNameTranslate(fileName), isWebUrl);
        }

        /// <param name="imageFileName">Resource filename;</param>
        /// <param name="useHeightAsSingleImageWidth">indicates whether the image
        /// height should be used as the width of each image in the image list.
        /// The image should be a row of images when this parameter is true;</param>
        /// <param name="supportsTransparency">Indicates whether the images in the image list
        /// should support transparency. When set to true - the get of the transparent color
        /// (currently the left botton corner pixel) would be used in order to set the transparency</param>
        /// <returns>An imageList that contains the Image;</returns>
        internal static ImageList LoadImageList(string imageFileName, bool useHeightAsSingleImageWidth, bool supportsTransparency)
        {
            // Returns null when the image cannot be loaded.
            int imageWidth = 0;
            ImageList imageList = null;

            Image image;
            image = LoadImage(imageFileName);
            if (image != null)
            {
                //If the imageFile is an image with rows of images, 
                //the new imageWidth would be the imageHeight 
                if (useHeightAsSingleImageWidth)
                {
                    // A strip of square icons: each one is as wide as the strip is high, for
                    // example a 16x80 strip gives five 16-pixel images.
                    imageWidth = image.Height;
                }
                else
                {
                    imageWidth = DEFAULT_IMAGE_WIDTH; 
                }
                imageList = ImageUtils.LoadImageList(image, imageWidth, supportsTransparency);

            }
            return imageList;
        }
        #endregion Public Members

        #region IResourceLoader Members

        public object GetResourceObject(string resourceName)
        {
            return Resources.ResourceManager.GetObject(resourceName);            
        }

        /// <summary>
        /// Errors reported for resource URLs are ignored.
        /// </summary>
        public void HandleException(string urlString, Exception e)
        {
            
        }
        #endregion
    }
}
