using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// Tree control of the runtime.
   /// </summary>
   public class MgTreeView : TreeView, IBorderProperty
   {
      public MgTreeView()
      {
         HideSelection = false;
      }

      public bool ShowBorder
      {
         get { return BorderStyle != BorderStyle.None; }
         set { BorderStyle = value ? BorderStyle.Fixed3D : BorderStyle.None; }
      }
   }
}
