using System.Drawing;
using System.Drawing.Drawing2D;

namespace com.torrimex.controls
{
   /// <summary>
   /// Paths of rounded shapes.
   /// </summary>
   public static class GraphicsExtension
   {
      /// <summary>
      /// returns the path of a rectangle whose corners are rounded by radiusX/radiusY
      /// </summary>
      public static GraphicsPath GenerateRoundedRectangle(this Graphics graphics, RectangleF rectangle, float radiusX, float radiusY)
      {
         GraphicsPath path = new GraphicsPath();
         float dx = System.Math.Min(radiusX * 2, rectangle.Width);
         float dy = System.Math.Min(radiusY * 2, rectangle.Height);
         if (dx <= 0 || dy <= 0)
         {
            path.AddRectangle(rectangle);
            return path;
         }
         path.AddArc(rectangle.X, rectangle.Y, dx, dy, 180, 90);
         path.AddArc(rectangle.Right - dx, rectangle.Y, dx, dy, 270, 90);
         path.AddArc(rectangle.Right - dx, rectangle.Bottom - dy, dx, dy, 0, 90);
         path.AddArc(rectangle.X, rectangle.Bottom - dy, dx, dy, 90, 90);
         path.CloseFigure();
         return path;
      }
   }
}
