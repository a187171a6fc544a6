using System.Drawing;

namespace Controls.com.torrimex
{
   /// <summary>
   /// A control without a window: its bounds, visibility and placement, and the coordinator that
   /// tells where it is displayed (in its container, or in a table cell).
   /// </summary>
   public class PlacementDrivenLogicalControl
   {
      /// <summary>row of a control in a table (0 for others)</summary>
      public int _mgRow;

      public ICoordinator Coordinator { get; set; }

      public PlacementData PlacementData { get; set; }

      public int X { get; set; }

      public int Y { get; set; }

      public virtual int Width { get; set; }

      public int Height { get; set; }

      public virtual bool Visible { get; set; }

      /// <summary>
      /// the rectangle the control is displayed in: the coordinator's, or its own bounds
      /// </summary>
      public Rectangle getRectangle()
      {
         return Coordinator != null ? Coordinator.GetDisplayRect() : new Rectangle(X, Y, Width, Height);
      }
   }
}
