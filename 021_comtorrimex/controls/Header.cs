using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// The header of a TableControl: one section (title) per column. Dragging the divider at a
   /// section's right edge resizes the column (BeginTrack, then AfterSectionTrack); dragging a
   /// title onto another moves the column; a click on a title is told to the column.
   /// </summary>
   public class Header : Control
   {
      const int DIVIDER_HIT_WIDTH = 3;
      const int DRAG_THRESHOLD = 4;

      Color titleColor = SystemColors.Control;
      TableColumn tracked;
      int trackStartX, trackStartWidth;
      TableColumn pressed;
      Point pressPoint;
      bool dragging;

      /// <summary>a divider starts to be dragged</summary>
      public event EventHandler<TableColumnArgs> BeginTrack;

      /// <summary>a divider was dropped: the section has its new width</summary>
      public event EventHandler<HeaderSectionWidthEventArgs> AfterSectionTrack;

      public Header()
      {
         SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
         SupportMultilineText = true;
         ShowBottomBorder = true;
         ShowDividers = true;
         UpdateFlags();
      }

      /// <summary>the table of the header</summary>
      public TableControl TableControl
      {
         get { return Parent as TableControl; }
      }

      public Color TitleColor { get { return titleColor; } set { titleColor = value; Invalidate(); } }

      public bool SupportMultilineText { get; set; }

      public bool AddEndEllipsesFlag { get; set; }

      public bool ShowBottomBorder { get; set; }

      public bool ShowDividers { get; set; }

      /// <summary>
      /// takes the drawing flags from the table; a header of another kind sets its own
      /// </summary>
      protected virtual void UpdateFlags()
      {
         TableControl table = TableControl;
         if (table != null)
         {
            AddEndEllipsesFlag = table.AddEndEllipsesFlag;
            ShowDividers = table.ShowColumnDividers;
         }
      }

      internal void Refresh(bool updateFlags)
      {
         if (updateFlags)
            UpdateFlags();
         Invalidate();
      }

      protected override void OnParentChanged(EventArgs e)
      {
         base.OnParentChanged(e);
         UpdateFlags();
      }

      TableColumn ColumnAt(int x, out bool onDivider)
      {
         onDivider = false;
         TableControl table = TableControl;
         if (table == null)
            return null;
         for (int i = 0; i < table.Columns.Count; i++)
         {
            Rectangle rect = table.GetColumnRectangle(i, true);
            int dividerX = table.RightToLeftLayout ? rect.Left : rect.Right;
            if (Math.Abs(x - dividerX) <= DIVIDER_HIT_WIDTH)
            {
               onDivider = true;
               return table.Columns[i];
            }
            if (x >= rect.Left && x < rect.Right)
               return table.Columns[i];
         }
         return null;
      }

      protected override void OnMouseDown(MouseEventArgs e)
      {
         base.OnMouseDown(e);
         TableControl table = TableControl;
         if (e.Button != MouseButtons.Left || table == null)
            return;
         bool onDivider;
         TableColumn column = ColumnAt(e.X, out onDivider);
         if (column == null)
            return;
         if (onDivider && table.AllowColumnResize)
         {
            tracked = column;
            trackStartX = e.X;
            trackStartWidth = column.Width;
            if (BeginTrack != null)
               BeginTrack(this, new TableColumnArgs(column));
         }
         else
         {
            pressed = column;
            pressPoint = e.Location;
         }
      }

      protected override void OnMouseMove(MouseEventArgs e)
      {
         base.OnMouseMove(e);
         TableControl table = TableControl;
         if (table == null)
            return;
         if (tracked != null)
         {
            int delta = table.RightToLeftLayout ? trackStartX - e.X : e.X - trackStartX;
            tracked.Width = Math.Max(1, trackStartWidth + delta);
            return;
         }
         if (pressed != null && table.AllowColumnReorder && !dragging &&
             (Math.Abs(e.X - pressPoint.X) > DRAG_THRESHOLD || Math.Abs(e.Y - pressPoint.Y) > DRAG_THRESHOLD))
         {
            dragging = true;
            table.IsDragging = true;
         }
         bool onDivider;
         ColumnAt(e.X, out onDivider);
         Cursor = onDivider && table.AllowColumnResize ? Cursors.VSplit : Cursors.Default;
      }

      protected override void OnMouseUp(MouseEventArgs e)
      {
         base.OnMouseUp(e);
         TableControl table = TableControl;
         if (tracked != null)
         {
            TableColumn column = tracked;
            tracked = null;
            if (AfterSectionTrack != null)
               AfterSectionTrack(this, new HeaderSectionWidthEventArgs(column.Index, column.Width));
         }
         else if (pressed != null && table != null)
         {
            if (dragging)
            {
               bool onDivider;
               TableColumn target = ColumnAt(e.X, out onDivider);
               if (target != null && target != pressed)
                  table.Columns.Move(pressed.Index, target.Index);
               table.IsDragging = false;
            }
            else
               pressed.OnClick();
         }
         pressed = null;
         dragging = false;
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         Graphics graphics = e.Graphics;
         ControlRenderer.PaintBackGround(graphics, ClientRectangle, TitleColor);
         TableControl table = TableControl;
         if (table == null)
            return;
         using (Pen divider = new Pen(table.DividerColor))
         {
            for (int i = 0; i < table.Columns.Count; i++)
            {
               TableColumn column = table.Columns[i];
               Rectangle rect = table.GetColumnRectangle(i, true);
               rect.Height = Height;
               if (!column.BgColor.IsEmpty)
                  ControlRenderer.PaintBackGround(graphics, rect, column.BgColor);
               Rectangle textRect = Rectangle.Inflate(rect, -2, -1);
               ControlRenderer.PrintText(graphics, textRect, column.FgColor, column.FontDescription, column.Text, SupportMultilineText,
                                         column.ContentAlignment, Enabled, SupportMultilineText, true, AddEndEllipsesFlag,
                                         table.RightToLeftLayout, column.FontOrientation, true);
               if (ShowDividers)
               {
                  int x = table.RightToLeftLayout ? rect.Left : rect.Right - 1;
                  graphics.DrawLine(divider, x, 0, x, Height - 1);
               }
            }
            if (ShowBottomBorder)
               graphics.DrawLine(divider, 0, Height - 1, Width - 1, Height - 1);
         }
         // what the table draws over the titles (its sort marks)
         base.OnPaint(e);
      }
   }
}
