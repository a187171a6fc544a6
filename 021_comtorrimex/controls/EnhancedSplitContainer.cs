using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.torrimex.controls.designers;

namespace com.torrimex.controls
{
   /// <summary>
   /// A container of any number of panels laid one after the other (top to bottom for
   /// Horizontal orientation, left to right for Vertical) with a splitter between each two. A
   /// splitter is dragged to resize the panel before it; CanResizeEvent may refuse the size. The
   /// last panel takes what room is left.
   /// </summary>
   public class EnhancedSplitContainer : Panel
   {
      readonly List<SplitterWithExpander> splitters = new List<SplitterWithExpander>();
      int splitterThinkness = 4;
      Orientation orientation = Orientation.Horizontal;
      SplitterWithExpander dragged;
      Point dragStart;
      int dragStartSize;

      public event CanResizeDelegate CanResizeEvent;

      public EnhancedSplitContainer()
      {
         Panels = new List<Panel>();
      }

      /// <summary>the panels, in their order</summary>
      [Browsable(false)]
      public List<Panel> Panels { get; private set; }

      protected IList<SplitterWithExpander> Splitters
      {
         get { return splitters; }
      }

      public int SplitterThinkness
      {
         get { return splitterThinkness; }
         set
         {
            splitterThinkness = Math.Max(1, value);
            PerformLayout();
         }
      }

      public Orientation Orientation
      {
         get { return orientation; }
         set
         {
            orientation = value;
            foreach (SplitterWithExpander splitter in splitters)
            {
               splitter.Orientation = value;
               splitter.UpdateCursor();
            }
            PerformLayout();
         }
      }

      /// <summary>number of panels; setting it adds or removes panels at the end</summary>
      [Browsable(false)]
      public int SplitPanelsCount
      {
         get { return Panels.Count; }
         set
         {
            while (Panels.Count < value)
               AddChild(string.Empty, Panels.Count);
            while (Panels.Count > value && value >= 0)
               RemoveChild(Panels[Panels.Count - 1]);
         }
      }

      /// <summary>true when each panel has its splitter before it (a header), the first too</summary>
      protected virtual bool HasHeaderSplitters
      {
         get { return false; }
      }

      public Control GetChildByIndex(int index)
      {
         return index >= 0 && index < Panels.Count ? Panels[index] : null;
      }

      /// <summary>
      /// inserts a new panel at index and returns it
      /// </summary>
      public Panel AddChild(string name, int index)
      {
         index = Math.Max(0, Math.Min(index, Panels.Count));
         Panel panel = new Panel { Name = name, BackColor = BackColor };
         panel.Size = Orientation == Orientation.Horizontal ? new Size(Math.Max(ClientSize.Width, 100), 100) : new Size(100, Math.Max(ClientSize.Height, 100));
         SplitterWithExpander splitter = CreateSplitter(name);
         splitter.MouseDown += Splitter_MouseDown;
         splitter.MouseMove += Splitter_MouseMove;
         splitter.MouseUp += Splitter_MouseUp;
         splitter.IsExpandedChanged += Splitter_IsExpandedChanged;
         Panels.Insert(index, panel);
         splitters.Insert(index, splitter);
         Controls.Add(panel);
         Controls.Add(splitter);
         PerformLayout();
         return panel;
      }

      protected virtual SplitterWithExpander CreateSplitter(string text)
      {
         return new SplitterWithExpander { Text = text, Orientation = Orientation };
      }

      public void RemoveChild(Panel panel)
      {
         int index = Panels.IndexOf(panel);
         if (index < 0)
            return;
         SplitterWithExpander splitter = splitters[index];
         Panels.RemoveAt(index);
         splitters.RemoveAt(index);
         Controls.Remove(splitter);
         Controls.Remove(panel);
         splitter.Dispose();
         PerformLayout();
      }

      /// <summary>
      /// moves panels[i] to position indexes[i]
      /// </summary>
      public void Reorder(List<Panel> panels, List<int> indexes)
      {
         var moves = panels.Select((panel, i) => new { Panel = panel, Index = indexes[i] })
                           .Where(x => x.Panel != null && Panels.Contains(x.Panel))
                           .OrderBy(x => x.Index).ToList();
         var pairs = moves.Select(x => new { x.Panel, Splitter = splitters[Panels.IndexOf(x.Panel)], x.Index }).ToList();
         foreach (var pair in pairs)
         {
            splitters.RemoveAt(Panels.IndexOf(pair.Panel));
            Panels.Remove(pair.Panel);
         }
         foreach (var pair in pairs)
         {
            int index = Math.Max(0, Math.Min(pair.Index, Panels.Count));
            Panels.Insert(index, pair.Panel);
            splitters.Insert(index, pair.Splitter);
         }
         PerformLayout();
      }

      /// <summary>
      /// a splitter next to a locked panel (its form's designer property Locked is true) can't be
      /// dragged
      /// </summary>
      public void UpdateIsReadOnly()
      {
         for (int i = 0; i < splitters.Count; i++)
         {
            Panel resized = ResizedPanel(i);
            splitters[i].IsReadOnly = resized == null || IsLocked(resized);
         }
      }

      static bool IsLocked(Panel panel)
      {
         foreach (Control child in panel.Controls)
         {
            PropertyDescriptor locked = TypeDescriptor.GetProperties(child)["Locked"];
            if (locked != null && locked.PropertyType == typeof(bool) && (bool)locked.GetValue(child))
               return true;
         }
         return false;
      }

      /// <summary>
      /// only the splitters of the given panels are active (drawn bold); the others are not
      /// </summary>
      public void ActivateSplitters(List<Panel> panels)
      {
         for (int i = 0; i < Panels.Count; i++)
            splitters[i].IsActive = panels != null && panels.Contains(Panels[i]);
      }

      /// <summary>true unless the panel at index is collapsed by its splitter</summary>
      protected bool IsExpanded(int index)
      {
         return splitters[index].IsExpanded;
      }

      /// <summary>the panel that the splitter at index resizes (the one before it)</summary>
      Panel ResizedPanel(int splitterIndex)
      {
         return splitterIndex >= 1 ? Panels[splitterIndex - 1] : null;
      }

      protected virtual void Splitter_IsExpandedChanged(object sender, EventArgs e)
      {
         int index = splitters.IndexOf((SplitterWithExpander)sender);
         if (index >= 0)
            Panels[index].Visible = ((SplitterWithExpander)sender).IsExpanded;
         PerformLayout();
      }

      #region dragging

      void Splitter_MouseDown(object sender, MouseEventArgs e)
      {
         SplitterWithExpander splitter = (SplitterWithExpander)sender;
         int index = splitters.IndexOf(splitter);
         if (e.Button != MouseButtons.Left || splitter.IsReadOnly || ResizedPanel(index) == null)
            return;
         dragged = splitter;
         dragStart = Control.MousePosition;
         Panel panel = ResizedPanel(index);
         dragStartSize = Orientation == Orientation.Horizontal ? panel.Height : panel.Width;
      }

      void Splitter_MouseMove(object sender, MouseEventArgs e)
      {
         if (dragged == null || dragged != sender)
            return;
         Point position = Control.MousePosition;
         int delta = Orientation == Orientation.Horizontal ? position.Y - dragStart.Y : position.X - dragStart.X;
         ResizePanel(ResizedPanel(splitters.IndexOf(dragged)), dragStartSize + delta);
      }

      void Splitter_MouseUp(object sender, MouseEventArgs e)
      {
         dragged = null;
      }

      /// <summary>
      /// gives the panel a new size along the orientation, if CanResizeEvent allows it
      /// </summary>
      public bool ResizePanel(Panel panel, int size)
      {
         if (panel == null || size < 0)
            return false;
         if (CanResizeEvent != null && !CanResizeEvent(this, new CanResizeArgs(Orientation, panel, size)))
            return false;
         if (Orientation == Orientation.Horizontal)
            panel.Height = size;
         else
            panel.Width = size;
         PerformLayout();
         return true;
      }

      #endregion

      /// <summary>
      /// lays the splitters and panels one after the other; the last visible panel fills the rest
      /// </summary>
      protected override void OnLayout(LayoutEventArgs levent)
      {
         base.OnLayout(levent);
         if (Panels == null)
            return;
         bool horizontal = Orientation == Orientation.Horizontal;
         Rectangle area = DisplayRectangle;
         int position = horizontal ? area.Top : area.Left;
         int end = horizontal ? area.Bottom : area.Right;
         int lastVisible = -1;
         for (int i = 0; i < Panels.Count; i++)
            if (IsExpanded(i))
               lastVisible = i;
         for (int i = 0; i < Panels.Count; i++)
         {
            SplitterWithExpander splitter = splitters[i];
            bool showSplitter = HasHeaderSplitters || i > 0;
            splitter.Visible = showSplitter;
            splitter.CanDrag = i > 0;
            splitter.UpdateCursor();
            if (showSplitter)
            {
               splitter.Bounds = horizontal ? new Rectangle(area.Left, position, area.Width, SplitterThinkness)
                                            : new Rectangle(position, area.Top, SplitterThinkness, area.Height);
               position += SplitterThinkness;
            }
            Panel panel = Panels[i];
            if (!IsExpanded(i))
               continue;
            int size = horizontal ? panel.Height : panel.Width;
            if (i == lastVisible && !AutoScroll)
               size = Math.Max(0, end - position);
            panel.Bounds = horizontal ? new Rectangle(area.Left, position, area.Width, size)
                                      : new Rectangle(position, area.Top, size, area.Height);
            position += size;
         }
      }
   }
}
