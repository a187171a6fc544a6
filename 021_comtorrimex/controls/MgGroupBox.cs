using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls.designers;
using com.torrimex.util;
using Controls.com.torrimex.support;

namespace com.torrimex.controls
{
   /// <summary>
   /// Group box drawn by itself: a frame in BorderColor with the caption in its top edge; the
   /// caption can wrap, and TopBorderMargin keeps a margin above the frame.
   /// </summary>
   [Designer(typeof(GroupBoxDesigner))]
   public class MgGroupBox : GroupBox, IStyleProperties, IGradientColorProperty, IFontDescriptionProperty, ICanParent, IMgContainer
   {
      Color borderColor = SystemColors.ControlDark;
      bool wrapText;
      bool topBorderMargin = true;
      ControlStyle style;
      BorderType borderType = BorderType.BT_NONE;
      GradientStyle gradientStyle;
      GradientColor gradientColor;
      FontDescription fontDescription;

      public MgGroupBox()
      {
         SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                  ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
      }

      public Color BorderColor { get { return borderColor; } set { borderColor = value; Invalidate(); } }

      public bool WrapText { get { return wrapText; } set { wrapText = value; Invalidate(); } }

      public bool TopBorderMargin { get { return topBorderMargin; } set { topBorderMargin = value; Invalidate(); } }

      public ControlStyle Style { get { return style; } set { style = value; Invalidate(); } }

      public BorderType BorderType { get { return borderType; } set { borderType = value; Invalidate(); } }

      public GradientStyle GradientStyle { get { return gradientStyle; } set { gradientStyle = value; Invalidate(); } }

      public GradientColor GradientColor { get { return gradientColor; } set { gradientColor = value; Invalidate(); } }

      public FontDescription FontDescription
      {
         get { return fontDescription ?? (fontDescription = new FontDescription(Font)); }
         set { fontDescription = value; Invalidate(); }
      }

      protected override void OnFontChanged(System.EventArgs e)
      {
         fontDescription = null;
         base.OnFontChanged(e);
      }

      /// <summary>
      /// the caption's rectangle (several lines when WrapText is on)
      /// </summary>
      Rectangle GetTextRectangle(Graphics graphics)
      {
         TextFormatFlags flags = WrapText ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine;
         Size size = TextRenderer.MeasureText(graphics, Text, Font, new Size(System.Math.Max(1, Width - 16), int.MaxValue), flags);
         int x = RightToLeft == RightToLeft.Yes ? Width - 8 - size.Width : 8;
         return new Rectangle(x, 0, System.Math.Min(size.Width, System.Math.Max(0, Width - 16)), size.Height);
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         Graphics graphics = e.Graphics;
         ControlRenderer.FillRectAccordingToGradientStyle(graphics, ClientRectangle, BackColor, ForeColor, Style, false, GradientColor, GradientStyle, BorderType);
         Rectangle textRect = string.IsNullOrEmpty(Text) ? Rectangle.Empty : GetTextRectangle(graphics);
         int top = TopBorderMargin ? System.Math.Max(textRect.Height, Font.Height) / 2 : 0;
         using (Pen pen = new Pen(BorderColor))
            graphics.DrawRectangle(pen, 0, top, Width - 1, Height - top - 1);
         if (textRect.Width > 0)
         {
            ControlRenderer.PaintBackGround(graphics, textRect, BackColor.A == 0 && Parent != null ? Parent.BackColor : BackColor);
            ControlRenderer.PrintText(graphics, textRect, ForeColor, FontDescription, Text, WrapText, ContentAlignment.TopLeft, Enabled, WrapText,
                                      true, false, RightToLeft == RightToLeft.Yes, 0, false);
         }
      }

      #region ICanParent, IMgContainer

      public event CanParentDelegate CanParentEvent;

      public event ComponentDroppedDelegate ComponentDropped;

      /// <summary>a child is accepted when no CanParentEvent handler refuses it</summary>
      public virtual bool CanParent(CanParentArgs allowDragDropArgs)
      {
         return ContainerEvents.CanParent(this, CanParentEvent, allowDragDropArgs);
      }

      public void OnComponentDropped(ComponentDroppedArgs e)
      {
         if (ComponentDropped != null)
            ComponentDropped(this, e);
      }

      #endregion
   }
}
