using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// Push button of the runtime.
   /// </summary>
   public class MgPushButton : Button, IImageProperty
   {
      public MgPushButton()
      {
         UseMnemonic = true;
      }
   }
}
