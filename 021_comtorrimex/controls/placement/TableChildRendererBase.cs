using System.Drawing;
using com.torrimex.controls;

namespace Controls.com.torrimex
{
   /// <summary>
   /// Paints a logical control in a table cell, in the colours of its row: a marked row is
   /// highlighted; a control without its own background shows the column's, or the table's
   /// alternate colour on every second row.
   /// </summary>
   public abstract class TableChildRendererBase
   {
      protected TableControl tableControl;

      protected TableChildRendererBase(TableControl tableControl)
      {
         this.tableControl = tableControl;
      }

      /// <summary>
      /// paints the background of the control's rectangle in the cell
      /// </summary>
      public virtual void PaintControl(PlacementDrivenLogicalControl lg, Rectangle cellRect, Graphics g, bool isRowMarked, bool isSelected,
                                       ColumnsManager columnsManager)
      {
         if (!lg.Visible || IsButtonControl(lg))
            return;
         bool keepColor;
         Color bgColor = computeControlBgColor(lg, columnsManager, null, isRowMarked, isSelected, lg._mgRow, false, out keepColor);
         ControlRenderer.PaintBackGround(g, lg.getRectangle(), bgColor);
      }

      /// <summary>
      /// the background of the control in its row; keepColor is false when the row's colour
      /// replaces the control's own (so no gradient may be painted)
      /// </summary>
      protected Color computeControlBgColor(PlacementDrivenLogicalControl lg, ColumnsManager columnsManager, Color? rowColor, bool isRowMarked,
                                            bool isSelected, int mgRow, bool ownerDraw, out bool keepColor)
      {
         keepColor = true;
         if (isRowMarked && !IsButtonControl(lg))
         {
            keepColor = false;
            return SystemColors.Highlight;
         }
         Color color = GetBackgroundColor(lg, ownerDraw);
         if (color.A != 0 || IsButtonControl(lg))
            return color;
         keepColor = false;
         if (rowColor.HasValue)
            return rowColor.Value;
         if (mgRow % 2 == 1 && !tableControl.AlternateColor.IsEmpty)
            return tableControl.AlternateColor;
         return GetColumnBackgroundColor(lg, columnsManager);
      }

      /// <summary>the text colour of the control in its row</summary>
      protected Color computeControlFgColor(bool isSelected, bool isRowMarked, PlacementDrivenLogicalControl lg)
      {
         if (!IsControlEnable(lg))
            return SystemColors.GrayText;
         if (isRowMarked && !IsButtonControl(lg))
            return SystemColors.HighlightText;
         return GetForegroundColor(lg);
      }

      protected abstract bool IsButtonControl(PlacementDrivenLogicalControl logicalControl);

      protected abstract bool IsComboControl(PlacementDrivenLogicalControl logicalControl);

      protected abstract Color GetBackgroundColor(PlacementDrivenLogicalControl logicalControl, bool ownerDraw);

      protected abstract Color GetForegroundColor(PlacementDrivenLogicalControl logicalControl);

      protected abstract bool IsControlModifiable(PlacementDrivenLogicalControl logicalControl);

      protected abstract bool IsControlEnable(PlacementDrivenLogicalControl logicalControl);

      protected abstract Color GetColumnBackgroundColor(PlacementDrivenLogicalControl logicalControl, ColumnsManager columnsManager);
   }
}
