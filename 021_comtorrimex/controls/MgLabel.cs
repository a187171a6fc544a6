using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.util;
using Controls.com.torrimex.support;

namespace com.torrimex.controls
{
   /// <summary>
   /// Static text. Paints its own background (plain or gradient), border and text, so that the
   /// text can be turned (FontOrientation) and bordered like the runtime's labels.
   /// </summary>
   public class MgLabel : Label, IStyleProperties, IGradientColorProperty, IContentAlignmentProperty, IMultilineProperty,
                          IFontDescriptionProperty, IFontOrientation
   {
      ControlStyle style;
      BorderType borderType = BorderType.BT_NONE;
      GradientStyle gradientStyle;
      GradientColor gradientColor;
      FontDescription fontDescription;
      int fontOrientation;
      bool multiline = true;

      public MgLabel()
      {
         SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
      }

      [DefaultValue(typeof(ControlStyle), "NONE")]
      public ControlStyle Style { get { return style; } set { style = value; Invalidate(); } }

      public BorderType BorderType { get { return borderType; } set { borderType = value; Invalidate(); } }

      public GradientStyle GradientStyle { get { return gradientStyle; } set { gradientStyle = value; Invalidate(); } }

      public GradientColor GradientColor { get { return gradientColor; } set { gradientColor = value; Invalidate(); } }

      public bool Multiline { get { return multiline; } set { multiline = value; Invalidate(); } }

      [Browsable(false)]
      public FontDescription FontDescription
      {
         get { return fontDescription ?? (fontDescription = new FontDescription(Font)); }
         set { fontDescription = value; Invalidate(); }
      }

      public int FontOrientation { get { return fontOrientation; } set { fontOrientation = value; Invalidate(); } }

      protected override void OnFontChanged(System.EventArgs e)
      {
         fontDescription = null;
         base.OnFontChanged(e);
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         Rectangle rect = ClientRectangle;
         ControlRenderer.FillRectAccordingToGradientStyle(e.Graphics, rect, BackColor, ForeColor, Style, false, GradientColor, GradientStyle, BorderType);
         DrawForeground(e.Graphics, rect);
      }

      /// <summary>
      /// draws the text in rect
      /// </summary>
      protected virtual void DrawForeground(Graphics graphics, Rectangle rect)
      {
         ControlRenderer.PrintText(graphics, rect, ForeColor, FontDescription, Text, Multiline, TextAlign, Enabled, Multiline, !UseMnemonic,
                                   AutoEllipsis, RightToLeft == RightToLeft.Yes, FontOrientation, true);
      }
   }
}
