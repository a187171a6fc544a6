using System.Drawing;
using com.torrimex.controls;

namespace Controls.com.torrimex.controls.Renderer
{
   /// <summary>
   /// Paints the rows and dividers of a TableControl in a style.
   /// </summary>
   public abstract class TableStyleRendererBase
   {
      protected TableControl tableControl;

      protected TableStyleRendererBase(TableControl tableControl)
      {
         this.tableControl = tableControl;
      }

      /// <summary>
      /// paints the rows (alternate colour, line dividers) and the column dividers in rows, down
      /// to rowsEnd
      /// </summary>
      public abstract void PaintRows(Graphics graphics, Rectangle rows, int rowsEnd);
   }
}
