using System.Drawing;
using com.torrimex.controls;

namespace Controls.com.torrimex.controls.Renderer
{
   /// <summary>
   /// The Windows style of a table: flat rows of RowHeight, every second one in the alternate
   /// colour, separated by line dividers, and column dividers (the last frozen one in its own
   /// colour).
   /// </summary>
   public class WindowsTableStyleRenderer : TableStyleRendererBase
   {
      public WindowsTableStyleRenderer(TableControl tableControl)
         : base(tableControl)
      {
      }

      /// <summary>pen of the line and column dividers</summary>
      protected virtual Pen GetLineDividerPen()
      {
         return new Pen(tableControl.DividerColor);
      }

      public override void PaintRows(Graphics graphics, Rectangle rows, int rowsEnd)
      {
         int rowHeight = tableControl.RowHeight;
         using (Pen divider = GetLineDividerPen())
         {
            if (rowHeight > 0)
            {
               int row = 0;
               for (int y = rows.Top; y < rows.Bottom; y += rowHeight, row++)
               {
                  if (!tableControl.AlternateColor.IsEmpty && row % 2 == 1)
                     ControlRenderer.PaintBackGround(graphics, new Rectangle(rows.Left, y, rows.Width, rowHeight), tableControl.AlternateColor);
                  if (tableControl.ShowLineDividers)
                     graphics.DrawLine(divider, rows.Left, y + rowHeight - 1, rows.Right - 1, y + rowHeight - 1);
               }
            }

            if (!tableControl.ShowColumnDividers)
               return;
            for (int i = 0; i < tableControl.Columns.Count; i++)
            {
               if (i == tableControl.Columns.Count - 1 && !tableControl.ShowLastDivider)
                  break;
               Rectangle rect = tableControl.GetColumnRectangle(i, false);
               int x = tableControl.RightToLeftLayout ? rect.Left : rect.Right - 1;
               bool lastFrozen = tableControl.FreezeColumnOnScroll() && i == tableControl.NoOfFrozenColumns - 1;
               if (lastFrozen)
                  using (Pen frozen = new Pen(tableControl.LastFrozenColumnDividerColor))
                     graphics.DrawLine(frozen, x, rows.Top, x, rowsEnd - 1);
               else
                  graphics.DrawLine(divider, x, rows.Top, x, rowsEnd - 1);
            }
         }
      }
   }
}
