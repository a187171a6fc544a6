using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.util;
using Controls.com.torrimex.support;

namespace Controls.com.torrimex.controls.MgShape
{
   /// <summary>
   /// A shape control (rectangle, rounded rectangle or ellipse) drawn with its line type and
   /// width, with text inside it.
   /// </summary>
   public class MgShape : Control, IStyleProperties, IContentAlignmentProperty, IMultilineProperty, IFontDescriptionProperty, IFontOrientation
   {
      ShapeTypes shapes;
      CtrlLineType lineType;
      int lineWidth = 1;
      ControlStyle controlStyle;
      BorderType borderType = BorderType.BT_NONE;
      ContentAlignment textAlign = ContentAlignment.MiddleCenter;
      bool multiline = true;
      FontDescription fontDescription;
      int fontOrientation;

      public MgShape()
      {
         SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                  ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
      }

      public ShapeTypes Shapes { get { return shapes; } set { shapes = value; Invalidate(); } }

      public CtrlLineType LineType { get { return lineType; } set { lineType = value; Invalidate(); } }

      public int LineWidth { get { return lineWidth; } set { lineWidth = Math.Max(1, value); Invalidate(); } }

      /// <summary>the width being edited; it is painted until LineWidth is set</summary>
      public int LineWidthTemp { get; set; }

      public ControlStyle ControlStyle { get { return controlStyle; } set { controlStyle = value; Invalidate(); } }

      ControlStyle IStyleProperties.Style { get { return ControlStyle; } set { ControlStyle = value; } }

      public BorderType BorderType { get { return borderType; } set { borderType = value; Invalidate(); } }

      public ContentAlignment TextAlign { get { return textAlign; } set { textAlign = value; Invalidate(); } }

      public bool Multiline { get { return multiline; } set { multiline = value; Invalidate(); } }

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

      protected override void OnTextChanged(EventArgs e)
      {
         base.OnTextChanged(e);
         Invalidate();
      }

      bool IsEllipse
      {
         get { return Shapes.ToString().IndexOf("ELLIPSE", StringComparison.OrdinalIgnoreCase) >= 0; }
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         int width = LineWidthTemp > 0 ? LineWidthTemp : LineWidth;
         Rectangle rect = ClientRectangle;
         rect.Inflate(-width / 2 - 1, -width / 2 - 1);
         if (rect.Width > 0 && rect.Height > 0)
         {
            using (GraphicsPath path = CreatePath(e.Graphics, rect))
            using (SolidBrush brush = new SolidBrush(BackColor))
            using (Pen pen = new Pen(ForeColor, width))
            {
               e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
               if (BackColor.A > 0)
                  e.Graphics.FillPath(brush, path);
               pen.DashStyle = ControlRenderer.DashStyleOf(LineType);
               e.Graphics.DrawPath(pen, path);
               e.Graphics.SmoothingMode = SmoothingMode.Default;
            }
         }
         DrawForeground(e.Graphics, rect);
      }

      GraphicsPath CreatePath(Graphics graphics, Rectangle rect)
      {
         if (IsEllipse)
         {
            GraphicsPath path = new GraphicsPath();
            path.AddEllipse(rect);
            return path;
         }
         float radius = Shapes == ShapeTypes.ST_ROUNDED_RECTANGLE ? Math.Min(10, Math.Min(rect.Width, rect.Height) / 4f) : 0;
         return graphics.GenerateRoundedRectangle(rect, radius, radius);
      }

      /// <summary>
      /// draws the text of the shape in rect
      /// </summary>
      protected virtual void DrawForeground(Graphics graphics, Rectangle rect)
      {
         ControlRenderer.PrintText(graphics, rect, ForeColor, FontDescription, Text, Multiline, TextAlign, Enabled, Multiline, true, false,
                                   RightToLeft == RightToLeft.Yes, FontOrientation, true);
      }
   }
}
