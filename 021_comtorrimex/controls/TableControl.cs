using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.torrimex.controls.designers;
using com.torrimex.util;
using com.torrimex.util.notifyCollection;
using Controls.com.torrimex.controls.Renderer;

namespace com.torrimex.controls
{
   /// <summary>
   /// A table: a header with the column titles and, below it, rows of RowHeight with line and
   /// column dividers. Its child controls stand in the columns. Columns are laid from the left (or
   /// from the right with RightToLeftLayout); when they are wider than the table a horizontal
   /// scroll bar scrolls them, except the frozen ones.
   /// </summary>
   [Designer(typeof(TableControlDesigner))]
   public class TableControl : Control, ICanParent, IMgContainer
   {
      int rowHeight = 18;
      int titleHeight = 20;
      BorderStyle borderStyle = BorderStyle.Fixed3D;
      bool verticalScrollBar = true;
      bool horizontalScrollBar = true;
      bool rightToLeftLayout;
      int xCorner;
      Color alternateColor = Color.Empty;
      Color dividerColor = SystemColors.ControlDark;
      Color lastFrozenColumnDividerColor = SystemColors.ControlDarkDark;
      Color magicBgColor = SystemColors.Window;
      Color titleColor = SystemColors.Control;
      bool showColumnDividers = true;
      bool showLineDividers = true;
      bool showLastDivider = true;
      bool addEndEllipsesFlag;
      int noOfFrozenColumns;
      readonly HScrollBar hScrollBar;
      /// <summary>disabled: a table whose rows scroll enables it</summary>
      protected readonly VScrollBar vScrollBar;
      // whether the scroll bars are shown (kept here: Visible reads false while the table is not shown)
      bool hScrollShown;
      bool vScrollShown;

      public event EventHandler RowHeightChanged;

      public event EventHandler TitleHeightChanged;

      /// <summary>a column's divider starts to be dragged in the header</summary>
      public event EventHandler<TableColumnArgs> BeginTrack;

      /// <summary>the columns changed (added, removed, moved)</summary>
      public event NotifyCollectionChangedEventHandler CollectionChanged;

      public event CanParentDelegate CanParentEvent;

      public event ComponentDroppedDelegate ComponentDropped;

      /// <summary>drag and drop over the table in the designer</summary>
      public event DragEventHandler DesignerDragEnter;

      public event DragEventHandler DesignerDragOver;

      public event EventHandler DesignerDragStop;

      public TableControl()
      {
         SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                  ControlStyles.ResizeRedraw | ControlStyles.ContainerControl, true);
         Columns = new TableColumns(this);
         Columns.CollectionChanged += Columns_CollectionChanged;
         AllowColumnReorder = true;
         AllowColumnResize = true;
         BackColor = SystemColors.Window;
         TableStyleRenderer = new WindowsTableStyleRenderer(this);

         hScrollBar = new HScrollBar { Visible = false };
         hScrollBar.ValueChanged += (s, e) => SetXCorner(hScrollBar.Value);
         vScrollBar = new RowsScrollBar { Visible = false, Enabled = false };
         Header = CreateHeader();
         Header.BeginTrack += header_BeginTrack;
         Header.AfterSectionTrack += header_AfterSectionTrack;
         Controls.Add(Header);
         Controls.Add(hScrollBar);
         Controls.Add(vScrollBar);
      }

      #region properties

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      public TableColumns Columns { get; private set; }

      [Browsable(false)]
      public int ColumnCount
      {
         get { return Columns.Count; }
      }

      [Browsable(false)]
      public Header Header { get; private set; }

      /// <summary>paints the rows and dividers</summary>
      [Browsable(false)]
      public TableStyleRendererBase TableStyleRenderer { get; set; }

      public int RowHeight
      {
         get { return rowHeight; }
         set
         {
            if (rowHeight == value || value <= 0)
               return;
            rowHeight = value;
            Invalidate();
            if (RowHeightChanged != null)
               RowHeightChanged(this, EventArgs.Empty);
         }
      }

      public int TitleHeight
      {
         get { return titleHeight; }
         set
         {
            if (titleHeight == value || value < 0)
               return;
            titleHeight = value;
            PerformLayout();
            if (TitleHeightChanged != null)
               TitleHeightChanged(this, EventArgs.Empty);
         }
      }

      public BorderStyle BorderStyle
      {
         get { return borderStyle; }
         set { borderStyle = value; PerformLayout(); Invalidate(); }
      }

      /// <summary>width of the border on each side</summary>
      [Browsable(false)]
      public int BorderHeight
      {
         get { return BorderStyle == BorderStyle.Fixed3D ? 2 : (BorderStyle == BorderStyle.FixedSingle ? 1 : 0); }
      }

      public bool VerticalScrollBar { get { return verticalScrollBar; } set { verticalScrollBar = value; PerformLayout(); } }

      public bool HorizontalScrollBar { get { return horizontalScrollBar; } set { horizontalScrollBar = value; PerformLayout(); } }

      [Browsable(false)]
      public bool IsHorizontalScrollBarVisible
      {
         get { return hScrollShown; }
      }

      public bool RightToLeftLayout { get { return rightToLeftLayout; } set { rightToLeftLayout = value; PerformLayout(); Invalidate(); } }

      public bool AllowColumnReorder { get; set; }

      public bool AllowColumnResize { get; set; }

      /// <summary>background of every second row; empty for none</summary>
      public Color AlternateColor { get { return alternateColor; } set { alternateColor = value; Invalidate(); } }

      /// <summary>what the alternate colour colours (rows or the background)</summary>
      public TableColorBy ColorBy { get; set; }

      public Color DividerColor { get { return dividerColor; } set { dividerColor = value; Invalidate(); Header.Refresh(false); } }

      public Color LastFrozenColumnDividerColor { get { return lastFrozenColumnDividerColor; } set { lastFrozenColumnDividerColor = value; Invalidate(); } }

      /// <summary>the background colour the model gives the rows</summary>
      public Color MagicBgColor { get { return magicBgColor; } set { magicBgColor = value; Invalidate(); } }

      public bool IsMagicBackGroundColorTransparent { get; set; }

      public Color TitleColor
      {
         get { return titleColor; }
         set
         {
            titleColor = value;
            Header.TitleColor = value;
         }
      }

      public bool ShowColumnDividers { get { return showColumnDividers; } set { showColumnDividers = value; Invalidate(); Header.Refresh(true); } }

      public bool ShowLineDividers { get { return showLineDividers; } set { showLineDividers = value; Invalidate(); } }

      /// <summary>draws the divider after the last column</summary>
      public bool ShowLastDivider { get { return showLastDivider; } set { showLastDivider = value; Invalidate(); } }

      /// <summary>column dividers are painted down to the end of the table, not only the rows</summary>
      public bool PaintDidvidersInEnd { get; set; }

      public bool AddEndEllipsesFlag { get { return addEndEllipsesFlag; } set { addEndEllipsesFlag = value; Header.Refresh(true); } }

      /// <summary>2D tables are printed in the special (Windows classic) way</summary>
      public bool SpecialTable2dPrint { get; set; }

      public int NoOfFrozenColumns { get { return noOfFrozenColumns; } set { noOfFrozenColumns = Math.Max(0, value); PerformLayout(); Invalidate(); } }

      /// <summary>true while a column's title is dragged</summary>
      [Browsable(false)]
      public bool IsDragging { get; set; }

      /// <summary>true while something is dragged over the table in the designer</summary>
      [Browsable(false)]
      public bool InDragDrop { get; private set; }

      /// <summary>width of the columns that don't scroll</summary>
      protected virtual int WidthOfFrozenColumns
      {
         get { return Columns.Take(NoOfFrozenColumns).Sum(c => c.Width); }
      }

      /// <summary>true when the frozen columns stay in place while the others scroll</summary>
      public virtual bool FreezeColumnOnScroll()
      {
         return NoOfFrozenColumns > 0;
      }

      #endregion

      #region geometry

      /// <summary>the area inside the border (and beside the vertical scroll bar)</summary>
      protected Rectangle InnerRectangle
      {
         get
         {
            Rectangle rect = ClientRectangle;
            rect.Inflate(-BorderHeight, -BorderHeight);
            if (vScrollShown)
            {
               rect.Width -= vScrollBar.Width;
               if (RightToLeftLayout)
                  rect.X += vScrollBar.Width;
            }
            return rect;
         }
      }

      /// <summary>horizontal scroll position</summary>
      public int getXCorner()
      {
         return xCorner;
      }

      /// <summary>scroll position of the table</summary>
      public Point GetCorner()
      {
         return new Point(xCorner, 0);
      }

      void SetXCorner(int value)
      {
         xCorner = Math.Max(0, value);
         PerformLayout();
         Invalidate(true);
      }

      int TotalColumnsWidth
      {
         get { return Columns.Sum(c => c.Width); }
      }

      /// <summary>
      /// rectangle of the column in client coordinates, scrolled; with includeHeader it starts at
      /// the top of the header, else under it
      /// </summary>
      public Rectangle GetColumnRectangle(int index, bool includeHeader)
      {
         Rectangle inner = InnerRectangle;
         if (index < 0 || index >= Columns.Count)
            return new Rectangle(RightToLeftLayout ? inner.Left : inner.Left + Math.Min(TotalColumnsWidth - xCorner, inner.Width), inner.Top, 0, inner.Height);
         int start = 0;
         for (int i = 0; i < index; i++)
            start += Columns[i].Width;
         bool frozen = FreezeColumnOnScroll() && index < NoOfFrozenColumns;
         if (!frozen)
            start -= xCorner;
         int width = Columns[index].Width;
         int left = RightToLeftLayout ? inner.Right - start - width : inner.Left + start;
         int top = includeHeader ? inner.Top : inner.Top + TitleHeight;
         int height = includeHeader ? inner.Height : Math.Max(0, inner.Height - TitleHeight);
         return new Rectangle(left, top, width, height);
      }

      public Rectangle GetHeaderRectangle()
      {
         Rectangle inner = InnerRectangle;
         return new Rectangle(inner.Left, inner.Top, inner.Width, TitleHeight);
      }

      /// <summary>
      /// index of the column at x (in unscrolled table coordinates), and x inside it; -1 when no
      /// column is there
      /// </summary>
      public int findColumnByX(int x, out int xInColumn)
      {
         int start = 0;
         for (int i = 0; i < Columns.Count; i++)
         {
            int width = Columns[i].Width;
            int columnX = RightToLeftLayout ? InnerRectangle.Width - x : x;
            if (columnX >= start && columnX < start + width)
            {
               xInColumn = columnX - start;
               return i;
            }
            start += width;
         }
         xInColumn = 0;
         return -1;
      }

      /// <summary>
      /// what the client point hits: the titles, a column's rows, or the empty part
      /// </summary>
      public TableHitTestResult HitTest(Point point)
      {
         TableHitTestResult result = new TableHitTestResult { Point = point, Area = TableHitTestArea.None };
         if (!InnerRectangle.Contains(point))
            return result;
         for (int i = 0; i < Columns.Count; i++)
         {
            if (GetColumnRectangle(i, true).Contains(point))
            {
               result.TableColumn = Columns[i];
               result.Area = GetHeaderRectangle().Contains(point) ? TableHitTestArea.Title : TableHitTestArea.Column;
               return result;
            }
         }
         result.Area = GetHeaderRectangle().Contains(point) ? TableHitTestArea.Title : TableHitTestArea.Empty;
         return result;
      }

      /// <summary>
      /// scrolls so that the column is fully seen
      /// </summary>
      public void showColumn(TableColumn column)
      {
         int index = Columns.IndexOf(column);
         if (index < 0 || !hScrollShown)
            return;
         int start = Columns.Take(index).Sum(c => c.Width);
         int visibleWidth = InnerRectangle.Width - (FreezeColumnOnScroll() ? WidthOfFrozenColumns : 0);
         int corner = xCorner;
         if (start < corner)
            corner = start;
         else if (start + column.Width > corner + visibleWidth)
            corner = start + column.Width - visibleWidth;
         hScrollBar.Value = Math.Max(hScrollBar.Minimum, Math.Min(corner, hScrollBar.Maximum));
      }

      /// <summary>
      /// width of the column from the width of its header section (the section is the column)
      /// </summary>
      public int GetColumnWidthFromSectionWidth(TableColumn column)
      {
         return column.Width;
      }

      /// <summary>
      /// puts the designer's indicator on the header
      /// </summary>
      public void ShowIndicatorOnHeader(Control indicator)
      {
         indicator.Parent = Header;
         indicator.BringToFront();
      }

      #endregion

      #region designer

      public IDesignerHost GetDesignerHost()
      {
         return Site != null ? (IDesignerHost)Site.GetService(typeof(IDesignerHost)) : null;
      }

      /// <summary>
      /// the verbs of the table in the designer: add and remove a column, and, when the table
      /// supports them, create the row editing buttons
      /// </summary>
      public virtual DesignerVerbCollection GetDesignerVerbs(bool supportRowEditingButtons)
      {
         DesignerVerbCollection verbs = new DesignerVerbCollection();
         verbs.Add(new DesignerVerb("Add Column", OnDesignerAddColumn));
         verbs.Add(new DesignerVerb("Remove Column", OnDesignerRemoveColumn));
         if (supportRowEditingButtons)
            verbs.Add(new DesignerVerb("Create Row Editing Buttons", OnDesignerCreateRowEditingButtons));
         return verbs;
      }

      /// <summary>verb "Add Column": adds a column at the end</summary>
      protected virtual void OnDesignerAddColumn(object sender, EventArgs e)
      {
         Columns.Add(new TableColumn { Text = "Column" + (Columns.Count + 1) });
      }

      /// <summary>verb "Remove Column": removes the last column</summary>
      protected virtual void OnDesignerRemoveColumn(object sender, EventArgs e)
      {
         if (Columns.Count > 0)
            Columns.RemoveAt(Columns.Count - 1);
      }

      /// <summary>verb "Create Row Editing Buttons"; a table without them does nothing</summary>
      protected virtual void OnDesignerCreateRowEditingButtons(object sender, EventArgs e)
      {
      }

      /// <summary>
      /// a table takes any control but forms and tables
      /// </summary>
      public virtual bool CanParent(CanParentArgs allowDragDropArgs)
      {
         Type type = allowDragDropArgs.ChildControlType;
         if (type != null && (typeof(Form).IsAssignableFrom(type) || typeof(TableControl).IsAssignableFrom(type)))
            return false;
         return ContainerEvents.CanParent(this, CanParentEvent, allowDragDropArgs);
      }

      public void OnComponentDropped(ComponentDroppedArgs e)
      {
         if (ComponentDropped != null)
            ComponentDropped(this, e);
      }

      protected override void OnDragEnter(DragEventArgs drgevent)
      {
         InDragDrop = true;
         base.OnDragEnter(drgevent);
         if (DesignerDragEnter != null)
            DesignerDragEnter(this, drgevent);
      }

      protected override void OnDragOver(DragEventArgs drgevent)
      {
         base.OnDragOver(drgevent);
         if (DesignerDragOver != null)
            DesignerDragOver(this, drgevent);
      }

      protected override void OnDragLeave(EventArgs e)
      {
         base.OnDragLeave(e);
         StopDrag();
      }

      protected override void OnDragDrop(DragEventArgs drgevent)
      {
         base.OnDragDrop(drgevent);
         StopDrag();
      }

      void StopDrag()
      {
         InDragDrop = false;
         if (DesignerDragStop != null)
            DesignerDragStop(this, EventArgs.Empty);
      }

      #endregion

      #region header and columns

      protected virtual Header CreateHeader()
      {
         return new Header();
      }

      void header_BeginTrack(object sender, TableColumnArgs e)
      {
         if (BeginTrack != null)
            BeginTrack(this, e);
      }

      /// <summary>
      /// a column's divider was dropped in the header: the column keeps its new width
      /// </summary>
      protected virtual void header_AfterSectionTrack(object sender, HeaderSectionWidthEventArgs ea)
      {
         if (ea.Item >= 0 && ea.Item < Columns.Count)
            Columns[ea.Item].Width = ea.Width;
      }

      void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         PerformLayout();
         Invalidate(true);
         if (CollectionChanged != null)
            CollectionChanged(this, e);
      }

      internal void OnColumnChanged(TableColumn column, bool widthChanged)
      {
         if (widthChanged)
            PerformLayout();
         Invalidate(true);
      }

      #endregion

      #region layout and painting

      protected override void OnLayout(LayoutEventArgs levent)
      {
         base.OnLayout(levent);
         Rectangle client = ClientRectangle;
         client.Inflate(-BorderHeight, -BorderHeight);

         vScrollShown = VerticalScrollBar;
         vScrollBar.Visible = vScrollShown;
         vScrollBar.Bounds = new Rectangle(RightToLeftLayout ? client.Left : client.Right - SystemInformation.VerticalScrollBarWidth, client.Top,
                                           SystemInformation.VerticalScrollBarWidth, client.Height);

         Rectangle inner = InnerRectangle;
         int visibleWidth = inner.Width - (FreezeColumnOnScroll() ? WidthOfFrozenColumns : 0);
         int scrollable = TotalColumnsWidth - (FreezeColumnOnScroll() ? WidthOfFrozenColumns : 0);
         bool needScroll = HorizontalScrollBar && scrollable > visibleWidth && visibleWidth > 0;
         hScrollShown = needScroll;
         hScrollBar.Visible = needScroll;
         if (needScroll)
         {
            int height = SystemInformation.HorizontalScrollBarHeight;
            hScrollBar.Bounds = new Rectangle(inner.Left, inner.Bottom - height, inner.Width, height);
            hScrollBar.Minimum = 0;
            hScrollBar.LargeChange = Math.Max(1, visibleWidth);
            hScrollBar.SmallChange = Math.Max(1, RowHeight);
            hScrollBar.Maximum = scrollable;
            if (xCorner > scrollable - visibleWidth)
               xCorner = Math.Max(0, scrollable - visibleWidth);
            hScrollBar.Value = Math.Min(xCorner, hScrollBar.Maximum);
         }
         else
            xCorner = 0;

         Header.Bounds = new Rectangle(inner.Left, inner.Top, inner.Width, TitleHeight);
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         Graphics graphics = e.Graphics;
         Rectangle inner = InnerRectangle;
         ControlRenderer.PaintBackGround(graphics, ClientRectangle, BackColor);
         Rectangle rows = new Rectangle(inner.Left, inner.Top + TitleHeight, inner.Width, Math.Max(0, inner.Height - TitleHeight));
         if (!IsMagicBackGroundColorTransparent)
            ControlRenderer.PaintBackGround(graphics, rows, MagicBgColor);

         int rowsEnd = rows.Bottom;
         if (RowHeight > 0 && !PaintDidvidersInEnd)
            rowsEnd = rows.Top + (rows.Height / RowHeight) * RowHeight;
         TableStyleRenderer.PaintRows(graphics, rows, rowsEnd);

         if (BorderStyle == BorderStyle.Fixed3D)
            ControlPaint.DrawBorder3D(graphics, ClientRectangle, Border3DStyle.Sunken);
         else if (BorderStyle == BorderStyle.FixedSingle)
            ControlPaint.DrawBorder(graphics, ClientRectangle, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
      }

      #endregion

      /// <summary>
      /// The rows' scroll bar scrolls them without taking the focus from the control parked in the table.
      /// </summary>
      class RowsScrollBar : VScrollBar
      {
         public RowsScrollBar()
         {
            SetStyle(ControlStyles.Selectable, false);
         }
      }
   }
}
