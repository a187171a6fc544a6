using System.Windows.Forms;
using com.torrimex.util;

namespace com.torrimex.controls
{
   /// <summary>
   /// A container that scrolls its content and has the runtime's border.
   /// </summary>
   public class MgScrollableControl : Panel, IStyleProperties, IBorderProperty
   {
      ControlStyle style;
      BorderType borderType = BorderType.BT_NONE;

      public MgScrollableControl()
      {
         SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
      }

      public ControlStyle Style { get { return style; } set { style = value; Invalidate(); } }

      public BorderType BorderType { get { return borderType; } set { borderType = value; Invalidate(); } }

      public bool ShowBorder
      {
         get { return BorderStyle != BorderStyle.None; }
         set { BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None; }
      }
   }
}
