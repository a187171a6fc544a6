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
      /// width in pixels of a border of the type: none, thin (1) or thick (2)
      /// </summary>
      public static int GetBorderWidth(BorderType borderType)
      {
         switch (borderType)
         {
            case BorderType.BT_NONE:
            case BorderType.BT_NO_BORDER:
            case BorderType.NoBorder:
            case BorderType.None:
               return 0;
            case BorderType.BT_3D:
            case BorderType.FIXED_IN3D:
            case BorderType.Sunken:
            case BorderType.RECTANGLE_BOLD:
            case BorderType.FIXED_DOUBLE:
               return 2;
            default:
               return 1;
         }
      }

      /// <summary>
      /// paints the border inside rect, as wide as its border type
      /// </summary>
      public static void PaintBorder(Graphics graphics, Rectangle rect, Color color, ControlStyle style, bool textBoxBorder, BorderType borderType)
      {
         int width = GetBorderWidth(borderType);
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
