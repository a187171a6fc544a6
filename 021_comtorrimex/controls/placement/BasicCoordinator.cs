using System.Drawing;

namespace Controls.com.torrimex
{
   /// <summary>
   /// Coordinator of a logical control that stands directly in a container: the control is shown
   /// in its own bounds, and the container's placement moves it.
   /// </summary>
   public class BasicCoordinator : ICoordinator
   {
      readonly PlacementDrivenLogicalControl logicalControl;

      public BasicCoordinator(PlacementDrivenLogicalControl logicalControl, LogicalControlsContainer logicalControlsContainer)
      {
         this.logicalControl = logicalControl;
         LogicalControlsContainer = logicalControlsContainer;
         if (logicalControlsContainer != null && logicalControl != null)
            logicalControlsContainer.Add(logicalControl);
      }

      public LogicalControlsContainer LogicalControlsContainer { get; private set; }

      public Rectangle GetDisplayRect()
      {
         return new Rectangle(logicalControl.X, logicalControl.Y, logicalControl.Width, logicalControl.Height);
      }
   }
}
