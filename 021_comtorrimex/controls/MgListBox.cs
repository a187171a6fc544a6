using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// List box of the runtime; its height is not rounded to whole items.
   /// </summary>
   public class MgListBox : ListBox, IChoiceControl, IBorderProperty
   {
      public MgListBox()
      {
         IntegralHeight = false;
      }

      public bool ShowBorder
      {
         get { return BorderStyle != BorderStyle.None; }
         set { BorderStyle = value ? BorderStyle.Fixed3D : BorderStyle.None; }
      }
   }
}
