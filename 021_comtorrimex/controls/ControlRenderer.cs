using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using com.torrimex.util;
using Controls.com.torrimex.support;

namespace com.torrimex.controls
{
   /// <summary>
   /// Paints the parts of controls (background, gradients, text, lines, images) on a Graphics;
   /// used by the controls themselves and by painters that have no window (the mobile preview).
   /// </summary>
   public static class ControlRenderer
   {
      #region background

      public static void PaintBackGround(Graphics graphics, Rectangle rect, Color bgColor)
      {
         if (bgColor.A == 0)
            return;
         using (SolidBrush brush = new SolidBrush(bgColor))
            graphics.FillRectangle(brush, rect);
      }

      public static void PaintRoundedRectangleBackGround(Graphics graphics, Rectangle rect, Color bgColor, ulong cornerRadius)
      {
         if (bgColor.A == 0)
            return;
         using (GraphicsPath path = graphics.GenerateRoundedRectangle(rect, cornerRadius, cornerRadius))
         using (SolidBrush brush = new SolidBrush(bgColor))
         {
            SmoothingMode mode = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.FillPath(brush, path);
            graphics.SmoothingMode = mode;
         }
      }

      public static void DrawRoundedRectangle(Graphics graphics, Rectangle rect, Color color, ulong width, ulong cornerRadius)
      {
         using (GraphicsPath path = graphics.GenerateRoundedRectangle(rect, cornerRadius, cornerRadius))
         using (Pen pen = new Pen(color, width))
         {
            SmoothingMode mode = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.DrawPath(pen, path);
            graphics.SmoothingMode = mode;
         }
      }

      /// <summary>
      /// fills rect with the gradient of the gradient style; NONE fills with bgColor
      /// </summary>
      public static void FillRectAccordingToGradientStyle(Graphics graphics, Rectangle rect, Color bgColor, Color fgColor, ControlStyle style,
                                                          bool isTransparent, GradientColor gradientColor, GradientStyle gradientStyle, BorderType borderType)
      {
         using (Brush brush = CreateGradientBrush(rect, bgColor, gradientColor, gradientStyle))
            graphics.FillRectangle(brush, rect);
      }

      public static void PaintBackGroundGradient(Graphics graphics, Rectangle rect, Color bgColor, Color fgColor, ControlStyle style, bool isTransparent,
                                                 GradientColor gradientColor, GradientStyle gradientStyle, bool rounded, ulong cornerRadius)
      {
         using (Brush brush = CreateGradientBrush(rect, bgColor, gradientColor, gradientStyle))
         {
            if (rounded && cornerRadius > 0)
            {
               using (GraphicsPath path = graphics.GenerateRoundedRectangle(rect, cornerRadius, cornerRadius))
                  graphics.FillPath(brush, path);
            }
            else
               graphics.FillRectangle(brush, rect);
         }
      }

      static Brush CreateGradientBrush(Rectangle rect, Color bgColor, GradientColor gradientColor, GradientStyle gradientStyle)
      {
         if (gradientColor == null || gradientStyle == GradientStyle.None || gradientStyle == GradientStyle.No || rect.Width <= 0 || rect.Height <= 0)
            return new SolidBrush(bgColor);

         LinearGradientMode mode;
         switch (gradientStyle)
         {
            case GradientStyle.VERTICAL:
               mode = LinearGradientMode.Vertical;
               break;
            case GradientStyle.FROM_BOTTOM_RIGHT:
               mode = LinearGradientMode.BackwardDiagonal;
               break;
            default:
               mode = LinearGradientMode.Horizontal;
               break;
         }
         LinearGradientBrush brush = new LinearGradientBrush(rect, gradientColor.From, gradientColor.To, mode);
         if (gradientStyle == GradientStyle.HORIZONTAL_REFLECTION)
            brush.SetBlendTriangularShape(0.5f);
         return brush;
      }

      #endregion

      #region text

      /// <summary>
      /// the TextFormatFlags that paint text as the arguments ask
      /// </summary>
      public static TextFormatFlags GetTextFlags(ContentAlignment alignment, bool multiLine, bool wordWrap, bool addNoPrefixFlag, bool addEndEllipsesFlag, bool rightToLeft)
      {
         TextFormatFlags flags = TextFormatFlags.Default;
         switch (alignment)
         {
            case ContentAlignment.TopCenter: flags |= TextFormatFlags.Top | TextFormatFlags.HorizontalCenter; break;
            case ContentAlignment.TopRight: flags |= TextFormatFlags.Top | TextFormatFlags.Right; break;
            case ContentAlignment.MiddleLeft: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Left; break;
            case ContentAlignment.MiddleCenter: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter; break;
            case ContentAlignment.MiddleRight: flags |= TextFormatFlags.VerticalCenter | TextFormatFlags.Right; break;
            case ContentAlignment.BottomLeft: flags |= TextFormatFlags.Bottom | TextFormatFlags.Left; break;
            case ContentAlignment.BottomCenter: flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter; break;
            case ContentAlignment.BottomRight: flags |= TextFormatFlags.Bottom | TextFormatFlags.Right; break;
            default: flags |= TextFormatFlags.Top | TextFormatFlags.Left; break;
         }
         if (multiLine)
         {
            if (wordWrap)
               flags |= TextFormatFlags.WordBreak;
         }
         else
            flags |= TextFormatFlags.SingleLine;
         if (addNoPrefixFlag)
            flags |= TextFormatFlags.NoPrefix;
         if (addEndEllipsesFlag)
            flags |= TextFormatFlags.EndEllipsis;
         if (rightToLeft)
            flags |= TextFormatFlags.RightToLeft;
         return flags;
      }

      /// <summary>
      /// prints text in rect; a disabled control prints it grey, an orientation turns it around the
      /// start point (tenths of a degree, counter clockwise)
      /// </summary>
      public static void PrintText(Graphics graphics, Rectangle rect, Color color, FontDescription font, string text, bool multiLine,
                                   ContentAlignment contentAlignment, bool enabled, bool wordWrap, bool addNoPrefixFlag, bool addEndEllipsesFlag,
                                   bool rightToLeft, int fontOrientation, bool clip)
      {
         PrintText(graphics, rect, color, font, text, multiLine, contentAlignment, enabled, wordWrap, addNoPrefixFlag, addEndEllipsesFlag,
                   rightToLeft, false, fontOrientation, clip, false);
      }

      public static void PrintText(Graphics graphics, Rectangle rect, Color color, FontDescription font, string text, bool multiLine,
                                   ContentAlignment contentAlignment, bool enabled, bool wordWrap, bool addNoPrefixFlag, bool addEndEllipsesFlag,
                                   bool rightToLeft, bool rightToLeftLayout, int fontOrientation, bool clip, bool topBorderMargin)
      {
         if (string.IsNullOrEmpty(text) || font == null || font.Font == null)
            return;
         Color textColor = enabled ? color : SystemColors.GrayText;
         if (topBorderMargin)
         {
            rect.Y += 1;
            rect.Height -= 1;
         }

         if (fontOrientation != 0)
         {
            Point start = CalculateStartCoordinates(graphics, rect, fontOrientation, font.Font, text, contentAlignment);
            ClipSupportingDrawText(graphics, textColor, rect, start.X, fontOrientation, font, text, contentAlignment, start.Y, rightToLeft);
            return;
         }

         TextFormatFlags flags = GetTextFlags(contentAlignment, multiLine, wordWrap, addNoPrefixFlag, addEndEllipsesFlag, rightToLeft);
         if (!clip)
            flags |= TextFormatFlags.NoClipping;
         TextRenderer.DrawText(graphics, text, font.Font, rect, textColor, flags);
      }

      /// <summary>
      /// computes where the text starts in rect (the colour turns grey for a disabled control)
      /// </summary>
      public static void GetTextInformation(Graphics graphics, ref Rectangle rect, ref Color color, FontDescription font, string text, bool multiLine,
                                            ContentAlignment contentAlignment, bool enabled, bool wordWrap, bool addNoPrefixFlag, bool addEndEllipsesFlag,
                                            bool rightToLeft, bool clip, out int textX, out int textY)
      {
         if (!enabled)
            color = SystemColors.GrayText;
         Point start = CalculateStartCoordinates(graphics, rect, font.Orientation, font.Font, text ?? string.Empty, contentAlignment);
         textX = start.X;
         textY = start.Y;
      }

      /// <summary>
      /// draws text from (textX, textY), turned by orientation, clipped to rect
      /// </summary>
      public static void ClipSupportingDrawText(Graphics graphics, Color color, Rectangle rect, int textX, int fontOrientation, FontDescription font,
                                                string text, ContentAlignment contentAlignment, int textY, bool rightToLeft)
      {
         if (string.IsNullOrEmpty(text))
            return;
         GraphicsState state = graphics.Save();
         graphics.SetClip(rect, CombineMode.Intersect);
         graphics.TranslateTransform(textX, textY);
         if (fontOrientation != 0)
            graphics.RotateTransform(-fontOrientation / 10f);
         using (SolidBrush brush = new SolidBrush(color))
         using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
         {
            if (rightToLeft)
               format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            graphics.DrawString(text, font.Font, brush, 0, 0, format);
         }
         graphics.Restore(state);
      }

      /// <summary>
      /// the point from which text of the font, turned by orientation, is drawn so that it is
      /// aligned in rect
      /// </summary>
      public static Point CalculateStartCoordinates(IntPtr hdc, Rectangle rect, int fontOrientation, string text, ContentAlignment contentAlignment)
      {
         using (Graphics graphics = Graphics.FromHdc(hdc))
            return CalculateStartCoordinates(graphics, rect, fontOrientation, SystemFonts.DefaultFont, text, contentAlignment);
      }

      public static Point CalculateStartCoordinates(Graphics graphics, Rectangle rect, int fontOrientation, Font font, string text, ContentAlignment contentAlignment)
      {
         SizeF size = graphics.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic);
         double angle = fontOrientation / 10.0 * Math.PI / 180.0;
         double cos = Math.Cos(angle), sin = Math.Sin(angle);
         // the text box turned around its top left corner: its bounding box
         double[] xs = { 0, size.Width * cos, size.Height * sin, size.Width * cos + size.Height * sin };
         double[] ys = { 0, -size.Width * sin, size.Height * cos, -size.Width * sin + size.Height * cos };
         double minX = Math.Min(Math.Min(xs[0], xs[1]), Math.Min(xs[2], xs[3]));
         double maxX = Math.Max(Math.Max(xs[0], xs[1]), Math.Max(xs[2], xs[3]));
         double minY = Math.Min(Math.Min(ys[0], ys[1]), Math.Min(ys[2], ys[3]));
         double maxY = Math.Max(Math.Max(ys[0], ys[1]), Math.Max(ys[2], ys[3]));
         double width = maxX - minX, height = maxY - minY;

         double left = rect.Left, top = rect.Top;
         switch (contentAlignment)
         {
            case ContentAlignment.TopCenter: case ContentAlignment.MiddleCenter: case ContentAlignment.BottomCenter:
               left = rect.Left + (rect.Width - width) / 2; break;
            case ContentAlignment.TopRight: case ContentAlignment.MiddleRight: case ContentAlignment.BottomRight:
               left = rect.Right - width; break;
         }
         switch (contentAlignment)
         {
            case ContentAlignment.MiddleLeft: case ContentAlignment.MiddleCenter: case ContentAlignment.MiddleRight:
               top = rect.Top + (rect.Height - height) / 2; break;
            case ContentAlignment.BottomLeft: case ContentAlignment.BottomCenter: case ContentAlignment.BottomRight:
               top = rect.Bottom - height; break;
         }
         return new Point((int)Math.Round(left - minX), (int)Math.Round(top - minY));
      }

      #endregion

      #region lines and images

      /// <summary>
      /// draws a line from start to end in the line type and width
      /// </summary>
      public static void PaintLineForeGround(Graphics graphics, Color color, ControlStyle style, int lineWidth, CtrlLineType lineType,
                                             Point start, Point end, float scale)
      {
         using (Pen pen = new Pen(color, Math.Max(1, lineWidth * scale)))
         {
            pen.DashStyle = DashStyleOf(lineType);
            graphics.DrawLine(pen, start, end);
            if (style == ControlStyle.RAISED3D || style == ControlStyle.SUNKEN3D)
            {
               // the 3D line has a light edge beside the dark one
               using (Pen light = new Pen(SystemColors.ControlLightLight, pen.Width))
               {
                  int dx = start.Y == end.Y ? 0 : 1, dy = start.Y == end.Y ? 1 : 0;
                  graphics.DrawLine(light, start.X + dx, start.Y + dy, end.X + dx, end.Y + dy);
               }
            }
         }
      }

      /// <summary>
      /// the dash style of a line type, by the name of the type (DASH, DOT, DASHDOT, DASHDOTDOT)
      /// </summary>
      public static DashStyle DashStyleOf(CtrlLineType lineType)
      {
         string name = lineType.ToString().ToUpperInvariant();
         if (name.Contains("DASHDOTDOT")) return DashStyle.DashDotDot;
         if (name.Contains("DASHDOT")) return DashStyle.DashDot;
         if (name.Contains("DASH")) return DashStyle.Dash;
         if (name.Contains("DOT")) return DashStyle.Dot;
         return DashStyle.Solid;
      }

      /// <summary>
      /// draws the image at (x, y) clipped to rect
      /// </summary>
      public static void DrawImage(Graphics graphics, Rectangle rect, Image image, int x, int y)
      {
         if (image == null)
            return;
         GraphicsState state = graphics.Save();
         graphics.SetClip(rect, CombineMode.Intersect);
         graphics.DrawImage(image, rect.X + x, rect.Y + y, image.Width, image.Height);
         graphics.Restore(state);
      }

      #endregion
   }
}
