using com.torrimex.util;

namespace Controls.com.torrimex
{
   /// <summary>
   /// A logical line control.
   /// </summary>
   public interface ILine
   {
      LineHelper LineHelper { get; }
   }

   /// <summary>
   /// The ends, width and style of a logical line.
   /// </summary>
   public class LineHelper
   {
      public LineHelper(ICoordinator coordinator, bool rightToLeft)
      {
         Coordinator = coordinator;
         RightToLeft = rightToLeft;
         LineWidth = 1;
      }

      public ICoordinator Coordinator { get; private set; }

      public bool RightToLeft { get; private set; }

      public int X1 { get; set; }

      public int Y1 { get; set; }

      public int X2 { get; set; }

      public int Y2 { get; set; }

      public int LineWidth { get; set; }

      public CtrlLineType LineStyle { get; set; }
   }
}
