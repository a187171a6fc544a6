using System.Drawing;
using System.Windows.Forms;
using com.torrimex.util;

namespace com.torrimex.controls
{
   /// <summary>
   /// Check box with an image and the runtime's border: a check box drawn as a push button
   /// (Appearance.Button) gets a border of its BorderType.
   /// </summary>
   public class MgCheckBox : CheckBox, IStyleProperties, IImageProperty
   {
      ControlStyle style;
      BorderType borderType = BorderType.BT_NONE;

      public ControlStyle Style { get { return style; } set { style = value; Invalidate(); } }

      public BorderType BorderType { get { return borderType; } set { borderType = value; Invalidate(); } }

      protected override void OnPaint(PaintEventArgs pevent)
      {
         base.OnPaint(pevent);
         if (Appearance == Appearance.Button && BorderRenderer.GetBorderWidth(BorderType) > 0)
            BorderRenderer.PaintBorder(pevent.Graphics, ClientRectangle, ForeColor, Style, false, BorderType);
      }
   }
}
