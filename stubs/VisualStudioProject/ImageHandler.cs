// Stand-in for the Visual Studio project framework: the project's node images.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// Holds the 16x16 images of a project's nodes and hands out icon handles for them.
    /// </summary>
    public class ImageHandler : IDisposable
    {
        private readonly ImageList imageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
        private readonly Dictionary<int, IntPtr> iconHandles = new Dictionary<int, IntPtr>();

        public ImageList ImageList
        {
            get { return imageList; }
        }

        public void AddImage(Image image)
        {
            imageList.Images.Add(image);
        }

        /// <summary>
        /// An icon made from the image at the index; made once, then reused.
        /// </summary>
        public IntPtr GetIconHandle(int index)
        {
            IntPtr handle;
            if (!iconHandles.TryGetValue(index, out handle))
            {
                using (Bitmap bitmap = new Bitmap(imageList.Images[index]))
                {
                    handle = bitmap.GetHicon();
                }
                iconHandles[index] = handle;
            }
            return handle;
        }

        public void Dispose()
        {
            imageList.Dispose();
        }
    }
}
