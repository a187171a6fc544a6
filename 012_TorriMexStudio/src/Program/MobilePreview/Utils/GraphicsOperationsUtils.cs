using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace TorriMex.Studio.Program.MobilePreview.Utils
{
    /// <summary>
    /// Provides utility methods related to drawing and graphics context operations for the 'Mobile design preview'.
    /// </summary>
    public class GraphicsOperationsUtils
    {
        /// <summary>
        /// Sets a rounded rectangle as the clip region for drawing operations.
        /// </summary>
        /// <param name="graphics">The Graphics object to set the clip.</param>
        /// <param name="rectangleF">The rectangle to be rounded.</param>
        /// <param name="cornerRadius">The radius of the rounded corners.</param>
        public static void SetRoundedRectangleClip(Graphics graphics, RectangleF rectangleF, ulong cornerRadius)
        {
            // The corner radius is used for both the horizontal and vertical radius.
            Region region = new Region(com.torrimex.controls.GraphicsExtension.GenerateRoundedRectangle(graphics, rectangleF, (float)cornerRadius, (float)cornerRadius));
            // Intersect narrows any existing clip rather than replacing it, so nested containers
            // stay clipped to their ancestors.
            graphics.SetClip(region, System.Drawing.Drawing2D.CombineMode.Intersect);
        }
    }
}
