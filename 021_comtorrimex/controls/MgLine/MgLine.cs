using System;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.util;

namespace Controls.com.torrimex.controls.MgLine
{
   /// <summary>
   /// Direction of the line inside the bounds of an MgLine.
   /// </summary>
   public enum LineDirection
   {
      Horizontal,
      Vertical,
      /// <summary>from top left to bottom right</summary>
      Diagonal,
      /// <summary>from bottom left to top right</summary>
      DiagonalInverted
   }

   /// <summary>
   /// A line control: the line runs across its bounds in its direction. A control whose height
   /// (or width) leaves no more room than the pen is horizontal (or vertical); when the bounds
   /// grow in both axes the line turns diagonal, if diagonal lines are supported.
   /// </summary>
   public class MgLine : Control
   {
      LineDirection direction = LineDirection.Horizontal;
      int lineWidth = 1;
      Color lineColor = SystemColors.WindowText;
      CtrlLineType lineType;
      ControlStyle controlStyle;
      Point startPoint, endPoint;

      public event EventHandler LineDirectionChanging;

      public event EventHandler LineDirectionChanged;

      public MgLine()
      {
         SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                  ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
         BackColor = Color.Transparent;
         SupportDiagonalLines = true;
      }

      public LineDirection DirectionOfLine { get { return direction; } }

      public bool SupportDiagonalLines { get; set; }

      public int LineWidth { get { return lineWidth; } set { lineWidth = Math.Max(1, value); SetLinePoints(); } }

      public Color LineColor { get { return lineColor; } set { lineColor = value; Invalidate(); } }

      public CtrlLineType CtrlLineType { get { return lineType; } set { lineType = value; Invalidate(); } }

      public ControlStyle ControlStyle { get { return controlStyle; } set { controlStyle = value; Invalidate(); } }

      public Point StartPoint { get { return startPoint; } }

      public Point EndPoint { get { return endPoint; } }

      /// <summary>
      /// sets the direction; raiseEvents tells the listeners of the change
      /// </summary>
      public void SetLineDirection(LineDirection lineDirection, bool raiseEvents)
      {
         if (!SupportDiagonalLines && (lineDirection == LineDirection.Diagonal || lineDirection == LineDirection.DiagonalInverted))
            lineDirection = Width >= Height ? LineDirection.Horizontal : LineDirection.Vertical;
         if (lineDirection == direction)
         {
            SetLinePoints();
            return;
         }
         if (raiseEvents && LineDirectionChanging != null)
            LineDirectionChanging(this, EventArgs.Empty);
         direction = lineDirection;
         SetLinePoints();
         if (raiseEvents && LineDirectionChanged != null)
            LineDirectionChanged(this, EventArgs.Empty);
      }

      /// <summary>
      /// computes the ends of the line from the bounds and the direction
      /// </summary>
      public void SetLinePoints()
      {
         int half = lineWidth / 2;
         int right = Math.Max(0, Width - 1 - half), bottom = Math.Max(0, Height - 1 - half);
         switch (direction)
         {
            case LineDirection.Horizontal:
               startPoint = new Point(0, Height / 2);
               endPoint = new Point(Width - 1, Height / 2);
               break;
            case LineDirection.Vertical:
               startPoint = new Point(Width / 2, 0);
               endPoint = new Point(Width / 2, Height - 1);
               break;
            case LineDirection.Diagonal:
               startPoint = new Point(half, half);
               endPoint = new Point(right, bottom);
               break;
            default:
               startPoint = new Point(half, bottom);
               endPoint = new Point(right, half);
               break;
         }
         Invalidate();
      }

      protected override void OnSizeChanged(EventArgs e)
      {
         base.OnSizeChanged(e);
         int room = lineWidth + 1;
         if (Height <= room && direction != LineDirection.Horizontal)
            SetLineDirection(LineDirection.Horizontal, true);
         else if (Width <= room && Height > room && direction != LineDirection.Vertical)
            SetLineDirection(LineDirection.Vertical, true);
         else if (Width > room && Height > room && SupportDiagonalLines &&
                  (direction == LineDirection.Horizontal || direction == LineDirection.Vertical))
            SetLineDirection(LineDirection.Diagonal, true);
         else
            SetLinePoints();
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         base.OnPaint(e);
         ControlRenderer.PaintLineForeGround(e.Graphics, Enabled ? LineColor : SystemColors.GrayText, ControlStyle, LineWidth, CtrlLineType,
                                             startPoint, endPoint, 1f);
      }
   }
}
