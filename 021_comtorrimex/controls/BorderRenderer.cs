using System.Drawing;
using System.Windows.Forms;
using com.torrimex.util;

namespace com.torrimex.controls
{
   /// <summary>
   /// Paints the border of a control by its style and border type.
   /// </summary>
   public static class BorderRenderer
   {
      /// <summary>
      /// paints the border inside rect. The border type's value is its width in pixels.
      /// </summary>
      public static void PaintBorder(Graphics graphics, Rectangle rect, Color color, ControlStyle style, bool textBoxBorder, BorderType borderType)
      {
         int width = (int)borderType;
         if (width <= 0 || rect.Width <= 0 || rect.Height <= 0)
            return;

         switch (style)
         {
            case ControlStyle.BORDER_3D_RAISED:
            case ControlStyle.RAISED3D:
               ControlPaint.DrawBorder3D(graphics, rect, Border3DStyle.Raised);
               break;
            case ControlStyle.FLAT3D:
            case ControlStyle.SUNKEN3D:
            case ControlStyle.WINDOWS3D:
               ControlPaint.DrawBorder3D(graphics, rect, textBoxBorder ? Border3DStyle.SunkenOuter : Border3DStyle.Sunken);
               break;
            default:
               using (Pen pen = new Pen(color, width))
               {
                  pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                  graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
               }
               break;
         }
      }
   }
}
