using System.Drawing;

namespace com.torrimex.controls
{
   /// <summary>
   /// Manages the logical columns of a table and places them when the table changes size.
   /// </summary>
   public interface ITableManager
   {
      ColumnsManager ColumnsManager { get; }

      bool RightToLeftLayout { get; }

      /// <summary>
      /// the table was prevWidth wide and grew by dx to rect: the columns take their share
      /// </summary>
      void ExecuteTablePlacement(int prevWidth, int dx, Rectangle rect);
   }

   /// <summary>
   /// A logical column of a table: its width, its placement and the TableColumn that shows it.
   /// </summary>
   public interface ILogicalColumn
   {
      int getWidth();

      void setWidthOnPlacement(int width, bool updateNow);

      void setWidth(int width, bool updateNow, bool moveEditors);

      bool HasPlacement();

      bool Visible { get; set; }

      int GuiColumnIdx { get; }

      int MgColumnIdx { get; }

      TableColumn TableColumn { get; set; }

      int getDx();

      int getStartXPos();
   }
}
