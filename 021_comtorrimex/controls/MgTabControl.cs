using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls.designers;
using com.torrimex.util;

namespace com.torrimex.controls
{
   /// <summary>
   /// Tab control whose pages come from a list of texts (SetTabPages). It draws its own titles
   /// with the title colours, an optional icon space and padding, and a fixed or text wide tab.
   /// </summary>
   [Designer(typeof(designers.MgTabControlDesigner))]
   public class MgTabControl : TabControl, ICanParent, IMgContainer
   {
      Color titleColor = SystemColors.Control;
      Color titleFgColor = SystemColors.ControlText;
      Color selectedTabColor = SystemColors.Window;
      Color selectedTabFgColor = SystemColors.ControlText;
      int iconWidth;
      int titlePadding;
      bool suspendPaint;
      TabControlTabsWidth tabsWidth = TabControlTabsWidth.ByTabText;

      public MgTabControl()
      {
         DrawMode = TabDrawMode.OwnerDrawFixed;
      }

      public Color TitleColor { get { return titleColor; } set { titleColor = value; Invalidate(); } }

      public Color TitleFgColor { get { return titleFgColor; } set { titleFgColor = value; Invalidate(); } }

      public Color SelectedTabColor { get { return selectedTabColor; } set { selectedTabColor = value; Invalidate(); } }

      public Color SelectedTabFgColor { get { return selectedTabFgColor; } set { selectedTabFgColor = value; Invalidate(); } }

      /// <summary>width kept for the icon in each title</summary>
      public int IconWidth { get { return iconWidth; } set { iconWidth = value; UpdateItemSize(); } }

      /// <summary>space around the text of a title</summary>
      public int TitlePadding { get { return titlePadding; } set { titlePadding = value; Padding = new Point(6 + value, 3); UpdateItemSize(); } }

      public TabControlTabsWidth TabsWidth { get { return tabsWidth; } set { tabsWidth = value; UpdateItemSize(); } }

      /// <summary>while true the control is not painted (several properties change together)</summary>
      [Browsable(false)]
      public bool SuspendPaint
      {
         get { return suspendPaint; }
         set
         {
            suspendPaint = value;
            if (!value)
               Invalidate();
         }
      }

      /// <summary>true while a page is dragged in the designer</summary>
      [Browsable(false)]
      public bool IsDragging { get; set; }

      /// <summary>
      /// the designer host of the control, when it is sited in a designer
      /// </summary>
      public IDesignerHost GetDesignerHost()
      {
         return Site != null ? (IDesignerHost)Site.GetService(typeof(IDesignerHost)) : null;
      }

      /// <summary>
      /// makes one page per text: existing pages are renamed, missing ones added and extra ones
      /// removed (with their controls)
      /// </summary>
      public void SetTabPages(string[] texts)
      {
         SuspendLayout();
         for (int i = 0; i < texts.Length; i++)
         {
            if (i < TabPages.Count)
               TabPages[i].Text = texts[i];
            else
               TabPages.Add(CreateTabPage(texts[i]));
         }
         while (TabPages.Count > texts.Length)
            TabPages.RemoveAt(TabPages.Count - 1);
         ResumeLayout();
         UpdateItemSize();
      }

      protected virtual TabPage CreateTabPage(string text)
      {
         return new MgTabPage { Text = text };
      }

      /// <summary>
      /// number of real tabs; a tab control without items shows one dummy tab, not counted here
      /// </summary>
      public virtual int TabCountExcludingDummyTab()
      {
         return TabCount;
      }

      /// <summary>
      /// designer verb "Add Tab": adds a page and selects it
      /// </summary>
      public virtual void OnDesignerAddTabPage(bool addingOnInitialize)
      {
         TabPages.Add(CreateTabPage("tabPage" + (TabCount + 1)));
         if (!addingOnInitialize)
            SelectedIndex = TabCount - 1;
      }

      /// <summary>
      /// designer verb "Remove Tab": removes the selected page
      /// </summary>
      public virtual void OnDesignerRemoveTabPage(object sender, EventArgs eevent)
      {
         if (SelectedTab != null)
            TabPages.Remove(SelectedTab);
      }

      void UpdateItemSize()
      {
         if (TabsWidth == TabControlTabsWidth.FIXED)
         {
            int widest = 0;
            using (Graphics g = CreateGraphics())
               foreach (TabPage page in TabPages)
                  widest = Math.Max(widest, TextRenderer.MeasureText(g, page.Text, Font).Width);
            SizeMode = TabSizeMode.Fixed;
            ItemSize = new Size(Math.Max(1, widest + IconWidth + 2 * (6 + TitlePadding)), ItemSize.Height);
         }
         else
            SizeMode = TabSizeMode.Normal;
         Invalidate();
      }

      protected override void OnPaintBackground(PaintEventArgs pevent)
      {
         if (!SuspendPaint)
            base.OnPaintBackground(pevent);
      }

      protected override void OnDrawItem(DrawItemEventArgs e)
      {
         if (SuspendPaint || e.Index < 0 || e.Index >= TabPages.Count)
            return;
         bool selected = e.Index == SelectedIndex;
         Rectangle rect = GetTabRect(e.Index);
         ControlRenderer.PaintBackGround(e.Graphics, rect, selected ? SelectedTabColor : TitleColor);
         Rectangle textRect = new Rectangle(rect.X + IconWidth, rect.Y, rect.Width - IconWidth, rect.Height);
         TabPage page = TabPages[e.Index];
         if (ImageList != null && page.ImageIndex >= 0 && page.ImageIndex < ImageList.Images.Count)
            ImageList.Draw(e.Graphics, rect.X + 2, rect.Y + (rect.Height - ImageList.ImageSize.Height) / 2, page.ImageIndex);
         TextRenderer.DrawText(e.Graphics, page.Text, Font, textRect, selected ? SelectedTabFgColor : TitleFgColor,
                               TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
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
