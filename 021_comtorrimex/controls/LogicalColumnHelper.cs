namespace com.torrimex.controls
{
   /// <summary>
   /// The state of a logical column that the column classes share: widths (original and
   /// current), start position, placement, visibility and the TableColumn it shows.
   /// </summary>
   public class LogicalColumnHelper
   {
      readonly TableControl tableControl;
      int width;
      int orgWidth;
      int startXPos;
      bool hasPlacement;
      bool visible = true;

      public LogicalColumnHelper(TableControl tableControl, int mgColumnIdx, bool createTableColumn)
      {
         this.tableControl = tableControl;
         MgColumnIdx = mgColumnIdx;
         if (createTableColumn)
            TableColumn = new TableColumn();
      }

      public int MgColumnIdx { get; private set; }

      public TableColumn TableColumn { get; set; }

      /// <summary>index of the column in the table as shown, -1 when it is not shown</summary>
      public int GuiColumnIdx
      {
         get { return TableColumn != null ? TableColumn.Index : -1; }
      }

      public int Width
      {
         get { return width; }
      }

      public int getWidth()
      {
         return width;
      }

      /// <summary>
      /// the width placement gave the column; updateNow shows it at once
      /// </summary>
      public void setWidthOnPlacement(int newWidth, bool updateNow)
      {
         width = System.Math.Max(0, newWidth);
         if (updateNow && TableColumn != null)
            TableColumn.Width = width;
      }

      /// <summary>
      /// a width given to the column (not by placement)
      /// </summary>
      public void setWidth(int newWidth, bool updateNow, bool moveEditors)
      {
         setWidthOnPlacement(newWidth, updateNow);
         if (moveEditors && tableControl != null)
            tableControl.Invalidate(true);
      }

      public void setOrgWidth(int newOrgWidth)
      {
         orgWidth = newOrgWidth;
      }

      /// <summary>growth of the column since its original width</summary>
      public int getDx()
      {
         return width - orgWidth;
      }

      public void setStartXPos(int xPos)
      {
         startXPos = xPos;
      }

      public int getStartXPos()
      {
         return startXPos;
      }

      /// <summary>a column with placement takes a share of the table's growth</summary>
      public void setPlacement(bool placement)
      {
         hasPlacement = placement;
      }

      public bool HasPlacement()
      {
         return hasPlacement;
      }

      /// <summary>a column that is not visible is taken out of the table</summary>
      public bool Visible
      {
         get { return visible; }
         set
         {
            visible = value;
            if (TableColumn == null || tableControl == null)
               return;
            if (!value && tableControl.Columns.Contains(TableColumn))
               tableControl.Columns.Remove(TableColumn);
         }
      }
   }
}
