using System.Collections.Generic;
using System.Windows.Forms;

namespace Controls.com.torrimex
{
   /// <summary>
   /// The logical controls that stand in a container control.
   /// </summary>
   public class LogicalControlsContainer
   {
      readonly List<PlacementDrivenLogicalControl> logicalControls = new List<PlacementDrivenLogicalControl>();

      public LogicalControlsContainer(Control mainControl)
      {
         MainControl = mainControl;
      }

      /// <summary>the container control</summary>
      public Control MainControl { get; private set; }

      public IList<PlacementDrivenLogicalControl> LogicalControls
      {
         get { return logicalControls; }
      }

      public void Add(PlacementDrivenLogicalControl logicalControl)
      {
         if (!logicalControls.Contains(logicalControl))
            logicalControls.Add(logicalControl);
      }

      public void Remove(PlacementDrivenLogicalControl logicalControl)
      {
         logicalControls.Remove(logicalControl);
      }
   }
}
