using System.Drawing;

namespace Controls.com.torrimex
{
   /// <summary>
   /// The placement of a control: the percentages of its container's growth by which the control
   /// moves (X, Y) and grows (Width, Height).
   /// </summary>
   public class PlacementData
   {
      public PlacementData(Rectangle placement)
      {
         Placement = placement;
      }

      /// <summary>X, Y, Width and Height in percent (0 to 100)</summary>
      public Rectangle Placement { get; set; }

      /// <summary>
      /// the bounds of a control that had orgBounds when its container was dx wider and dy higher
      /// </summary>
      public Rectangle Apply(Rectangle orgBounds, int dx, int dy, bool rightToLeft)
      {
         int moveX = dx * Placement.X / 100;
         int growX = dx * Placement.Width / 100;
         int x = rightToLeft ? orgBounds.X + dx - moveX - growX : orgBounds.X + moveX;
         return new Rectangle(x, orgBounds.Y + dy * Placement.Y / 100,
                              System.Math.Max(0, orgBounds.Width + growX), System.Math.Max(0, orgBounds.Height + dy * Placement.Height / 100));
      }
   }
}
