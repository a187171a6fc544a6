using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Windows.Forms;
using com.torrimex.util;

namespace com.torrimex.support
{
   /// <summary>
   /// Loads the images that controls show and fits them to the controls: by file, web address or
   /// the program's resources, cut into image lists, scaled, and laid out by image style.
   /// </summary>
   public static class ImageUtils
   {
      /// <summary>
      /// The program's resources and error report; when none is set a name that is no file and no
      /// web address gives no image.
      /// </summary>
      public static IImageLoader ImageLoader { get; set; }

      /// <summary>
      /// loads the image of a file, a web address or a resource name; null when there is none
      /// </summary>
      public static Image LoadImage(string fileName, bool isWebUrl)
      {
         if (string.IsNullOrEmpty(fileName))
            return null;
         try
         {
            if (isWebUrl)
            {
               using (var client = new WebClient())
               using (var stream = new MemoryStream(client.DownloadData(fileName)))
                  return new Bitmap(Image.FromStream(stream));
            }
            if (File.Exists(fileName))
            {
               // read through a copy so that the file is not held open
               using (var stream = new MemoryStream(File.ReadAllBytes(fileName)))
                  return new Bitmap(Image.FromStream(stream));
            }
            return ImageLoader != null ? ImageLoader.GetResourceObject(fileName) as Image : null;
         }
         catch (Exception e)
         {
            if (ImageLoader != null)
               ImageLoader.HandleException(fileName, e);
            return null;
         }
      }

      /// <summary>
      /// cuts a row of images, each imageWidth wide, into an image list; with transparency the
      /// colour of the bottom left pixel is transparent
      /// </summary>
      public static ImageList LoadImageList(Image image, int imageWidth, bool isTransparency)
      {
         var imageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
         if (image == null || imageWidth <= 0)
            return imageList;
         imageList.ImageSize = new Size(Math.Min(imageWidth, 256), Math.Max(1, Math.Min(image.Height, 256)));
         var bitmap = new Bitmap(image);
         if (isTransparency)
            imageList.TransparentColor = bitmap.GetPixel(0, bitmap.Height - 1);
         for (int x = 0; x + imageWidth <= bitmap.Width; x += imageWidth)
            imageList.Images.Add(bitmap.Clone(new Rectangle(x, 0, imageWidth, bitmap.Height), bitmap.PixelFormat));
         return imageList;
      }

      /// <summary>
      /// the part srcRectangle of the image, scaled to width x height
      /// </summary>
      public static Image GetScaledImage(Image image, int width, int height, Rectangle srcRectangle)
      {
         if (image == null || width <= 0 || height <= 0)
            return null;
         var scaled = new Bitmap(width, height);
         using (Graphics g = Graphics.FromImage(scaled))
         {
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(image, new Rectangle(0, 0, width, height), srcRectangle, GraphicsUnit.Pixel);
         }
         return scaled;
      }

      public static Image GetImageByStyle(Image image, CtrlImageStyle imageStyle, Size size)
      {
         return GetImageByStyle(image, imageStyle, size, false, SizeF.Empty, 1);
      }

      /// <summary>
      /// lays the image out on a canvas of the given size by its style: original size (clipped, or
      /// fitted when too big), fitted keeping its proportions, or stretched. Centered puts the
      /// image in the middle of the canvas; the offset moves it and the factor enlarges the
      /// original size.
      /// </summary>
      public static Image GetImageByStyle(Image image, CtrlImageStyle imageStyle, Size size, bool centered, SizeF offset, int factor)
      {
         if (image == null || size.Width <= 0 || size.Height <= 0)
            return null;
         Size original = new Size(image.Width * Math.Max(1, factor), image.Height * Math.Max(1, factor));
         Size target;
         switch (imageStyle)
         {
            case CtrlImageStyle.ORIGINAL_SIZE_CLIP_IF_TOO_BIG:
               target = original;
               break;
            case CtrlImageStyle.ORIGINAL_SIZE_JUSTIFY_IF_TOO_BIG:
               target = original.Width <= size.Width && original.Height <= size.Height ? original : Fit(original, size);
               break;
            case CtrlImageStyle.ZOOM_IN:
            case CtrlImageStyle.ZOOM_OUT:
            case CtrlImageStyle.Fit:
               target = Fit(original, size);
               break;
            default:
               target = size;
               break;
         }

         float x = offset.Width, y = offset.Height;
         if (centered)
         {
            x += (size.Width - target.Width) / 2f;
            y += (size.Height - target.Height) / 2f;
         }
         var canvas = new Bitmap(size.Width, size.Height);
         using (Graphics g = Graphics.FromImage(canvas))
         {
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(image, x, y, target.Width, target.Height);
         }
         return canvas;
      }

      /// <summary>the size keeping the proportions of original that just fits in bounds</summary>
      static Size Fit(Size original, Size bounds)
      {
         if (original.Width <= 0 || original.Height <= 0)
            return bounds;
         double ratio = Math.Min((double)bounds.Width / original.Width, (double)bounds.Height / original.Height);
         return new Size(Math.Max(1, (int)(original.Width * ratio)), Math.Max(1, (int)(original.Height * ratio)));
      }
   }
}
