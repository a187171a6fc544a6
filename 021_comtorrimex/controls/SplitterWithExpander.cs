using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// The bar between (or above) the panels of an EnhancedSplitContainer. It is dragged to
   /// resize the panel before it; with ShowExpander it also shows a text and an expand/collapse
   /// button for the panel after it. An active splitter shows its text bold.
   /// </summary>
   public class SplitterWithExpander : Control
   {
      /// <summary>fonts of the text of all splitters (inactive and active)</summary>
      public static Font NormalFont { get; set; }

      public static Font BoldFont { get; set; }

      bool isExpanded = true;
      bool isActive;
      bool isReadOnly;

      public event EventHandler IsExpandedChanged;

      public SplitterWithExpander()
      {
         SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
         BackColor = SystemColors.Control;
      }

      /// <summary>the splitter stands in a horizontal (bar across) or vertical layout</summary>
      public Orientation Orientation { get; set; }

      public bool ShowExpander { get; set; }

      public bool IsExpanded
      {
         get { return isExpanded; }
         set
         {
            if (isExpanded == value)
               return;
            isExpanded = value;
            Invalidate();
            if (IsExpandedChanged != null)
               IsExpandedChanged(this, EventArgs.Empty);
         }
      }

      public bool IsActive { get { return isActive; } set { isActive = value; Invalidate(); } }

      /// <summary>a read only splitter can't be dragged</summary>
      public bool IsReadOnly
      {
         get { return isReadOnly; }
         set
         {
            isReadOnly = value;
            UpdateCursor();
         }
      }

      /// <summary>false for the first header, that has no panel before it to resize</summary>
      public bool CanDrag { get; set; }

      internal void UpdateCursor()
      {
         Cursor = CanDrag && !IsReadOnly ? (Orientation == Orientation.Horizontal ? Cursors.HSplit : Cursors.VSplit) : Cursors.Default;
      }

      Rectangle ExpanderRectangle
      {
         get
         {
            int size = Math.Min(9, Math.Max(0, Height - 4));
            return new Rectangle(4, (Height - size) / 2, size, size);
         }
      }

      protected override void OnTextChanged(EventArgs e)
      {
         base.OnTextChanged(e);
         Invalidate();
      }

      protected override void OnMouseClick(MouseEventArgs e)
      {
         base.OnMouseClick(e);
         if (ShowExpander && e.Button == MouseButtons.Left)
         {
            Rectangle hit = ExpanderRectangle;
            hit.Inflate(3, 3);
            if (hit.Contains(e.Location))
               IsExpanded = !IsExpanded;
         }
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         Graphics graphics = e.Graphics;
         ControlRenderer.PaintBackGround(graphics, ClientRectangle, BackColor);
         if (!ShowExpander)
            return;
         Rectangle expander = ExpanderRectangle;
         ExpanderRenderer.RenderExpander(graphics, Rectangle.Inflate(expander, 1, 1), IsExpanded, SystemColors.Window, SystemColors.ControlText);
         Font font = (IsActive ? BoldFont : NormalFont) ?? Font;
         Rectangle textRect = new Rectangle(expander.Right + 6, 0, Math.Max(0, Width - expander.Right - 6), Height);
         TextRenderer.DrawText(graphics, Text, font, textRect, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
      }
   }
}
