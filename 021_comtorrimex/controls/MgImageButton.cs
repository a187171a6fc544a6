using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// A button shown as an image: its background image is stretched over the button and no
   /// frame is drawn.
   /// </summary>
   public class MgImageButton : MgButtonBase
   {
      public MgImageButton()
      {
         FlatStyle = FlatStyle.Flat;
         FlatAppearance.BorderSize = 0;
         BackgroundImageLayout = ImageLayout.Stretch;
      }
   }
}
