using System.Windows.Forms;
using com.torrimex.util;

namespace com.torrimex.controls
{
   /// <summary>
   /// Rich text control of the runtime (rich edit and rich text).
   /// </summary>
   public class MgRichTextBox : RichTextBox, IStyleProperties, IBorderProperty
   {
      ControlStyle style;
      BorderType borderType = BorderType.BT_NONE;

      public ControlStyle Style { get { return style; } set { style = value; Invalidate(); } }

      public BorderType BorderType { get { return borderType; } set { borderType = value; Invalidate(); } }

      public bool ShowBorder
      {
         get { return BorderStyle != BorderStyle.None; }
         set { BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None; }
      }
   }
}
