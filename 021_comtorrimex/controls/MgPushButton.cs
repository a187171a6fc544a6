using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// Push button of the runtime.
   /// </summary>
   public class MgPushButton : MgButtonBase
   {
      public MgPushButton()
      {
         UseMnemonic = true;
      }
   }
}
