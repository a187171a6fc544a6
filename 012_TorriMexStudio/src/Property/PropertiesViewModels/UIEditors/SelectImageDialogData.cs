/*
 * Loads the bitmap strip used for image selection and builds a BitmapImageList of 16 by 16 images
 * from it. The strip is the built-in resource when no file name is given, or else the named file.
 */
using TorriMex.Common.Controls;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Interop;

namespace TorriMex.Studio.Property.PropertiesViewModels.UIEditors
{
    public class SelectImageDialogData
    {
        private string imageFileName;
        private Bitmap bitmapImage;

        private BitmapImageList imageList;

        public bool IsValidBitmap
        {
            get
            {
                return bitmapImage != null;
            }
        }

        public BitmapImageList ImageList
        {
            get
            {
                return imageList;
            }
        }

        public SelectImageDialogData(string imageFileName)
        {
            this.imageFileName = imageFileName;

            // A null or empty name falls back to the application's embedded default strip.
            if (string.IsNullOrEmpty(imageFileName))
            {
                bitmapImage = Properties.Resources.treeimages64x16;
            }
            else
            {
                // Image.FromFile reports unsupported formats as OutOfMemoryException and missing
                // files as FileNotFoundException. Both show an error and leave bitmapImage null,
                // so IsValidBitmap becomes false. Other exceptions propagate.
                try
                {
                    bitmapImage = (Bitmap)Image.FromFile(imageFileName);
                }
                catch (OutOfMemoryException)
                {
                    Utils.MgMessageBox.ErrorBox(String.Format(Properties.Resources.File_Not_Supported_s, imageFileName));
                }
                catch (FileNotFoundException)
                {
                    Utils.MgMessageBox.ErrorBox(String.Format(Properties.Resources.File_Not_Found_s, imageFileName));
                }
            }

            imageList = BitmapImageList.FromBitmapStrips(
                16,
                16,
                Color.FromArgb(0, 0, 0),
                new Bitmap[] { bitmapImage });
        }
    }
}
