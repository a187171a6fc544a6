using System;
using System.Drawing;
using Controls.com.torrimex;

namespace com.torrimex.controls
{
   /// <summary>
   /// Coordinator of a logical control in a table cell: the control is shown in the cell of its
   /// column (MgColumn) and row, at its offset from the column's start.
   /// </summary>
   public abstract class TableCoordinatorBase : ICoordinator
   {
      protected ITableManager _tableManager;
      protected PlacementDrivenLogicalControl _logicalControl;

      protected TableCoordinatorBase(ITableManager tableManager, PlacementDrivenLogicalControl logicalControl, int mgColumn)
      {
         _tableManager = tableManager;
         _logicalControl = logicalControl;
         MgColumn = mgColumn;
      }

      /// <summary>magic index of the control's column</summary>
      public int MgColumn { get; private set; }

      /// <summary>a combo box fills the height of its cell</summary>
      protected virtual bool IsComboControl()
      {
         return false;
      }

      /// <summary>the cell of the column and row, in the table's client coordinates</summary>
      public abstract Rectangle GetCellRect(int mgColumn, int mgRow);

      /// <summary>
      /// the rectangle of the control in the cell: its offset from the column's start, clipped to
      /// the cell
      /// </summary>
      public virtual Rectangle getDisplayRect(Rectangle cellRect, bool isHeaderEditor)
      {
         int columnStart = 0;
         ILogicalColumn column = _tableManager != null && _tableManager.ColumnsManager != null
                                    ? _tableManager.ColumnsManager.getLgColumnByMagicIdx(MgColumn) : null;
         if (column != null)
            columnStart = column.getStartXPos();
         int offsetX = Math.Max(0, Math.Min(_logicalControl.X - columnStart, cellRect.Width));
         int width = Math.Max(0, Math.Min(_logicalControl.Width, cellRect.Width - offsetX));
         int height = IsComboControl() ? cellRect.Height : Math.Min(_logicalControl.Height, cellRect.Height);
         int offsetY = isHeaderEditor ? 0 : Math.Max(0, (cellRect.Height - height) / 2);
         return new Rectangle(cellRect.X + offsetX, cellRect.Y + offsetY, width, height);
      }

      public Rectangle GetDisplayRect()
      {
         return getDisplayRect(GetCellRect(MgColumn, _logicalControl._mgRow), false);
      }
   }
}
