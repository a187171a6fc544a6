using System.Drawing;

namespace Controls.com.torrimex
{
   /// <summary>
   /// Places a logical (windowless) control: gives the rectangle it is displayed in.
   /// </summary>
   public interface ICoordinator
   {
      /// <summary>the rectangle in which the control is painted</summary>
      Rectangle GetDisplayRect();
   }
}
