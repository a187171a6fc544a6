using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.util;
using Controls.com.torrimex.support;

namespace com.torrimex.controls
{
   /// <summary>
   /// Edit control that paints itself: background and the text, which can be aligned in both
   /// directions and turned (FontOrientation).
   /// </summary>
   public class MgTextBox : TextBox, IStyleProperties, IContentAlignmentProperty, IFontDescriptionProperty, IFontOrientation
   {
      ControlStyle style;
      BorderType borderType = BorderType.BT_NONE;
      FontDescription fontDescription;
      int fontOrientation;
      bool isTransparent;
      ContentAlignment textAlign = ContentAlignment.TopLeft;

      public MgTextBox()
      {
         SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
         BorderStyle = BorderStyle.None;
      }

      public ControlStyle Style { get { return style; } set { style = value; Invalidate(); } }

      public BorderType BorderType { get { return borderType; } set { borderType = value; Invalidate(); } }

      /// <summary>a transparent edit paints no background</summary>
      public bool IsTransparent { get { return isTransparent; } set { isTransparent = value; Invalidate(); } }

      /// <summary>alignment of the text; the horizontal part also sets the edit's own TextAlign</summary>
      public new ContentAlignment TextAlign
      {
         get { return textAlign; }
         set
         {
            textAlign = value;
            switch (value)
            {
               case ContentAlignment.TopCenter: case ContentAlignment.MiddleCenter: case ContentAlignment.BottomCenter:
                  base.TextAlign = HorizontalAlignment.Center; break;
               case ContentAlignment.TopRight: case ContentAlignment.MiddleRight: case ContentAlignment.BottomRight:
                  base.TextAlign = HorizontalAlignment.Right; break;
               default:
                  base.TextAlign = HorizontalAlignment.Left; break;
            }
            Invalidate();
         }
      }

      [Browsable(false)]
      public FontDescription FontDescription
      {
         get { return fontDescription ?? (fontDescription = new FontDescription(Font)); }
         set { fontDescription = value; Invalidate(); }
      }

      public int FontOrientation { get { return fontOrientation; } set { fontOrientation = value; Invalidate(); } }

      protected override void OnFontChanged(EventArgs e)
      {
         fontDescription = null;
         base.OnFontChanged(e);
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         Rectangle rect = ClientRectangle;
         if (!IsTransparent)
            ControlRenderer.PaintBackGround(e.Graphics, rect, BackColor);
         PaintForeground(e.Graphics, rect, ForeColor);
      }

      /// <summary>
      /// paints the text (a password edit paints its password characters) in rect
      /// </summary>
      protected virtual void PaintForeground(Graphics graphics, Rectangle rect, Color fgColor)
      {
         string text = Text;
         if (UseSystemPasswordChar || PasswordChar != '\0')
            text = new string(PasswordChar != '\0' ? PasswordChar : '*', text.Length);
         ControlRenderer.PrintText(graphics, rect, fgColor, FontDescription, text, Multiline, TextAlign, Enabled, WordWrap, true, false,
                                   RightToLeft == RightToLeft.Yes, FontOrientation, true);
      }
   }
}
