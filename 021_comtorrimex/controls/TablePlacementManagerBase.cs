using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using com.torrimex.controls;

namespace Controls.com.torrimex
{
   /// <summary>
   /// Places a table: it gets its new bounds, and the growth of its width is shared equally by
   /// the columns that have placement (the last of them takes the remainder).
   /// </summary>
   public class TablePlacementManagerBase
   {
      public TablePlacementManagerBase(int columnsCount)
      {
         ColumnsCount = columnsCount;
      }

      public int ColumnsCount { get; private set; }

      /// <summary>
      /// gives the table its bounds and its placement columns their share of dx
      /// </summary>
      public virtual void ExecuteTablePlacement(TableControl tableControl, ColumnsManager columnsManager, int prevWidth, int dx, Rectangle rect)
      {
         SetTableControlBounds(tableControl, rect);
         if (dx == 0 || columnsManager == null)
            return;
         List<ILogicalColumn> placed = columnsManager.Columns.Where(c => c != null && c.Visible && c.HasPlacement()).ToList();
         if (placed.Count == 0)
            return;
         int share = dx / placed.Count;
         for (int i = 0; i < placed.Count; i++)
         {
            int growth = i == placed.Count - 1 ? dx - share * (placed.Count - 1) : share;
            placed[i].setWidthOnPlacement(Math.Max(0, placed[i].getWidth() + growth), true);
         }
      }

      public virtual void SetTableControlBounds(TableControl tableControl, Rectangle rectangle)
      {
         tableControl.Bounds = rectangle;
      }
   }
}
