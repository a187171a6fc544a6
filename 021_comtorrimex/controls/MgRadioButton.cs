using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// One button of an MgRadioPanel.
   /// </summary>
   public class MgRadioButton : RadioButton, IImageProperty
   {
      public MgRadioButton()
      {
         AutoCheck = true;
      }
   }
}
