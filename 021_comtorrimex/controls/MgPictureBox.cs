using System.Drawing;
using System.Windows.Forms;
using com.torrimex.util;

namespace com.torrimex.controls
{
   /// <summary>
   /// Image control with the runtime's border styles.
   /// </summary>
   public class MgPictureBox : PictureBox, IStyleProperties, IImageProperty
   {
      ControlStyle style;
      BorderType borderType = BorderType.BT_NONE;

      public ControlStyle Style { get { return style; } set { style = value; Invalidate(); } }

      public BorderType BorderType { get { return borderType; } set { borderType = value; Invalidate(); } }

      /// <summary>
      /// true when the style draws a border around the image
      /// </summary>
      public virtual bool HasBorder
      {
         get { return Style != ControlStyle.NoBorder && BorderRenderer.GetBorderWidth(BorderType) > 0; }
      }

      protected override void OnPaint(PaintEventArgs pe)
      {
         base.OnPaint(pe);
         if (HasBorder)
            BorderRenderer.PaintBorder(pe.Graphics, ClientRectangle, ForeColor, Style, false, BorderType);
      }
   }
}
