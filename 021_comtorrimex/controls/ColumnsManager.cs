using System.Collections.Generic;

namespace com.torrimex.controls
{
   /// <summary>
   /// The logical columns of a table by their index in the model (magic index); inserting one
   /// puts its TableColumn in the table, in model order (reversed for a right to left table).
   /// </summary>
   public class ColumnsManager
   {
      readonly List<ILogicalColumn> columns = new List<ILogicalColumn>();

      public ColumnsManager(TableControl tableControl)
      {
         TableControl = tableControl;
      }

      public TableControl TableControl { get; private set; }

      /// <summary>the logical columns by magic index (null where none was inserted)</summary>
      public IList<ILogicalColumn> Columns
      {
         get { return columns; }
      }

      /// <summary>
      /// puts the column at its magic index and its TableColumn in the table
      /// </summary>
      public void Insert(ILogicalColumn column, int mgColumnIdx, bool rightToLeft)
      {
         while (columns.Count <= mgColumnIdx)
            columns.Add(null);
         columns[mgColumnIdx] = column;
         if (TableControl == null || column.TableColumn == null)
            return;

         // the gui index is the number of columns already shown before this one in model order
         int guiIndex = 0;
         for (int i = 0; i < columns.Count; i++)
         {
            if (i == mgColumnIdx || columns[i] == null || columns[i].TableColumn == null || columns[i].TableColumn.TableControl != TableControl)
               continue;
            if (i < mgColumnIdx)
               guiIndex++;
         }
         int count = TableControl.Columns.Count;
         if (TableControl.Columns.Contains(column.TableColumn))
            TableControl.Columns.Remove(column.TableColumn);
         if (rightToLeft)
            guiIndex = count - guiIndex;
         TableControl.Columns.Insert(System.Math.Max(0, System.Math.Min(guiIndex, TableControl.Columns.Count)), column.TableColumn);
      }

      public ILogicalColumn getLgColumnByMagicIdx(int mgColumnIdx)
      {
         return mgColumnIdx >= 0 && mgColumnIdx < columns.Count ? columns[mgColumnIdx] : null;
      }

      /// <summary>the logical column shown at the gui index</summary>
      public ILogicalColumn getColumnByGuiIdx(int guiColumnIdx)
      {
         foreach (ILogicalColumn column in columns)
            if (column != null && column.GuiColumnIdx == guiColumnIdx)
               return column;
         return null;
      }
   }
}
