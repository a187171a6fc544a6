using System;
using System.Drawing;

namespace com.torrimex.controls
{
   /// <summary>
   /// A column whose title is being dragged (tracked) in the header.
   /// </summary>
   public class TableColumnArgs : EventArgs
   {
      public TableColumn Column { get; private set; }

      public TableColumnArgs(TableColumn column)
      {
         Column = column;
      }
   }

   /// <summary>
   /// The width a header section (column title) was given by dragging its divider.
   /// </summary>
   public class HeaderSectionWidthEventArgs : EventArgs
   {
      public int Item { get; private set; }

      public int Width { get; private set; }

      public HeaderSectionWidthEventArgs(int item, int width)
      {
         Item = item;
         Width = width;
      }
   }

   /// <summary>
   /// Part of a table under a point. Title and Header name the same part: the column titles.
   /// </summary>
   public enum TableHitTestArea
   {
      None,
      Title,
      Header = Title,
      /// <summary>the rows of a column</summary>
      Column,
      /// <summary>right of the last column</summary>
      Empty
   }

   /// <summary>
   /// What a point of a table hits: the area and the column it is in.
   /// </summary>
   public class TableHitTestResult
   {
      public TableHitTestArea Area { get; set; }

      public TableColumn TableColumn { get; set; }

      public Point Point { get; set; }
   }
}
