using System.Drawing;
using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// Base of the runtime's buttons: a button without colours of its own is drawn in the system's
   /// button colours.
   /// </summary>
   public class MgButtonBase : Button, IImageProperty
   {
      /// <summary>
      /// drops the button's own colours, back to the system button colours
      /// </summary>
      public void SetDefaultColor()
      {
         ResetForeColor();
         ResetBackColor();
         UseVisualStyleBackColor = true;
         Invalidate();
      }
   }
}
