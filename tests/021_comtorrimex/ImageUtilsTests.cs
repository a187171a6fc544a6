using System.Drawing;
using com.torrimex.support;
using com.torrimex.util;
using Xunit;

namespace Enterprise.Tests.ComTorrimex
{
    public class ImageUtilsTests
    {
        [Fact]
        public void StripIsCutIntoImagesAndImagesFitTheirControlByStyle()
        {
            using (var strip = new Bitmap(48, 16))
            {
                using (Graphics g = Graphics.FromImage(strip))
                {
                    g.FillRectangle(Brushes.Red, 0, 0, 16, 16);
                    g.FillRectangle(Brushes.Green, 16, 0, 16, 16);
                    g.FillRectangle(Brushes.Blue, 32, 0, 16, 16);
                }
                var imageList = ImageUtils.LoadImageList(strip, 16, true);
                Assert.Equal(3, imageList.Images.Count);
                Assert.Equal(Color.Red.ToArgb(), imageList.TransparentColor.ToArgb());
            }

            using (var wide = new Bitmap(40, 20))
            {
                using (Graphics g = Graphics.FromImage(wide))
                    g.Clear(Color.Black);
                // too big: fitted keeping its proportions (20 x 10), the rest of the control stays empty
                var fitted = (Bitmap)ImageUtils.GetImageByStyle(wide, CtrlImageStyle.ORIGINAL_SIZE_JUSTIFY_IF_TOO_BIG, new Size(20, 20));
                Assert.Equal(Color.Black.ToArgb(), fitted.GetPixel(10, 5).ToArgb());
                Assert.Equal(0, fitted.GetPixel(10, 15).A);
                // clipped: the original size, cut at the control's edge
                var clipped = (Bitmap)ImageUtils.GetImageByStyle(wide, CtrlImageStyle.ORIGINAL_SIZE_CLIP_IF_TOO_BIG, new Size(20, 30));
                Assert.Equal(Color.Black.ToArgb(), clipped.GetPixel(19, 19).ToArgb());
                Assert.Equal(0, clipped.GetPixel(10, 25).A);
            }
        }
    }
}
