using System;
using System.Windows.Forms;

namespace com.torrimex.controls.designers
{
   /// <summary>
   /// A splitter is about to give Panel the new Size (height for Horizontal, width for Vertical
   /// orientation).
   /// </summary>
   public class CanResizeArgs : EventArgs
   {
      public Orientation Orientation { get; private set; }

      public Panel Panel { get; private set; }

      public int Size { get; private set; }

      public CanResizeArgs(Orientation orientation, Panel panel, int size)
      {
         Orientation = orientation;
         Panel = panel;
         Size = size;
      }
   }

   /// <summary>
   /// handler of EnhancedSplitContainer.CanResizeEvent: returns false to refuse the size
   /// </summary>
   public delegate bool CanResizeDelegate(object sender, CanResizeArgs canResizeArgs);
}
