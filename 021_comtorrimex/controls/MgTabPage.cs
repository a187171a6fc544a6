using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// A page of an MgTabControl.
   /// </summary>
   public class MgTabPage : TabPage
   {
      public MgTabPage()
      {
         UseVisualStyleBackColor = false;
      }
   }
}
