using System.Drawing;

namespace com.torrimex.controls
{
   /// <summary>
   /// Draws an expander glyph: a box with a minus (expanded) or a plus (collapsed).
   /// </summary>
   public static class ExpanderRenderer
   {
      public static void RenderExpander(Graphics graphics, Rectangle rect, bool isExpanded, Color backColor, Color foreColor)
      {
         int size = System.Math.Min(rect.Width, rect.Height) - 1;
         if (size < 4)
            return;
         Rectangle box = new Rectangle(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);
         ControlRenderer.PaintBackGround(graphics, box, backColor);
         using (Pen pen = new Pen(foreColor))
         {
            graphics.DrawRectangle(pen, box);
            int middleX = box.X + box.Width / 2, middleY = box.Y + box.Height / 2;
            graphics.DrawLine(pen, box.X + 2, middleY, box.Right - 2, middleY);
            if (!isExpanded)
               graphics.DrawLine(pen, middleX, box.Y + 2, middleX, box.Bottom - 2);
         }
      }
   }
}
