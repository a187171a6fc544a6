/*
 * Converts one or more System.Drawing bitmap strips into a list of WPF BitmapImage objects, one
 * per image cell. FromBitmapStrips builds a WinForms ImageList from the first strip through
 * UIUtils.GetImageList and appends the remaining strips. ImageListToBitmapImageList then
 * re-encodes each resulting image as BMP in memory and loads it into a BitmapImage.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Windows.Media;
using System.Windows.Interop;

namespace TorriMex.Common.Controls
{
    public class BitmapImageList : List<BitmapImage>
    {
        private BitmapImageList() { }

        /// <summary>
        /// The first strip is required: an empty bitmapStrips array throws IndexOutOfRangeException
        /// at the first line. AddStrip cuts each further strip into images of the list's image
        /// size.
        /// </summary>
        public static BitmapImageList FromBitmapStrips(int width, int height, System.Drawing.Color transparentColor, params System.Drawing.Bitmap[] bitmapStrips)
        {
            ImageList imageList = UIUtils.GetImageList(bitmapStrips[0], width, height, transparentColor);
            for (Int32 i = 1; i < bitmapStrips.Length; i++)
            {
                imageList.Images.AddStrip(bitmapStrips[i]);
            }
            return ImageListToBitmapImageList(imageList);
        }

        private static BitmapImageList ImageListToBitmapImageList(ImageList imageList)
        {
            BitmapImageList bil = new BitmapImageList();
            foreach (System.Drawing.Bitmap bitmap in imageList.Images)
            {
                bil.Add(BitmapToBitmapImage(bitmap));
            }

            return bil;
        }

        /// <summary>
        /// The stream is assigned to StreamSource and left open, so the BitmapImage can still read
        /// it after this method returns.
        /// </summary>
        private static BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            MemoryStream ms = new MemoryStream();
            bitmap.Save(ms, ImageFormat.Bmp);
            // Save leaves the stream position at the end, so the stream is rewound here; without
            // it the BitmapImage would start reading at the end and find no data.
            ms.Seek(0L, SeekOrigin.Begin);

            BitmapImage bmi = new BitmapImage();
            bmi.BeginInit();
            bmi.StreamSource = ms;
            bmi.EndInit();

            return bmi;

        }

    }
}
