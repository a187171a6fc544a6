using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// The split container of the IO forms designer: one panel per form stacked top to bottom,
   /// each under a header splitter that shows the form's name and collapses or expands it. The
   /// container grows with its panels.
   /// </summary>
   public class IOFormSplitContainer : EnhancedSplitContainer
   {
      /// <summary>raised with the panel whose header was expanded or collapsed as sender</summary>
      public event EventHandler IsExpandedChanged;

      public IOFormSplitContainer()
      {
         Orientation = Orientation.Horizontal;
         AutoSize = true;
         AutoSizeMode = AutoSizeMode.GrowAndShrink;
      }

      protected override bool HasHeaderSplitters
      {
         get { return true; }
      }

      protected override SplitterWithExpander CreateSplitter(string text)
      {
         return new SplitterWithExpander { Text = text, Orientation = Orientation, ShowExpander = true };
      }

      public void UpdateSplitterText(int index, string text)
      {
         if (index >= 0 && index < Splitters.Count)
            Splitters[index].Text = text;
      }

      public void ExpandAll()
      {
         foreach (SplitterWithExpander splitter in Splitters)
            splitter.IsExpanded = true;
      }

      /// <summary>
      /// expands the panel if it is collapsed
      /// </summary>
      public void EnsureExpanded(Panel panel)
      {
         int index = Panels.IndexOf(panel);
         if (index >= 0)
            Splitters[index].IsExpanded = true;
      }

      protected override void Splitter_IsExpandedChanged(object sender, EventArgs e)
      {
         base.Splitter_IsExpandedChanged(sender, e);
         int index = Splitters.IndexOf((SplitterWithExpander)sender);
         if (index >= 0 && IsExpandedChanged != null)
            IsExpandedChanged(Panels[index], EventArgs.Empty);
      }

      /// <summary>
      /// as wide as the widest panel, as high as the headers and expanded panels
      /// </summary>
      public override Size GetPreferredSize(Size proposedSize)
      {
         int height = Splitters.Count * SplitterThinkness + Panels.Where((p, i) => IsExpanded(i)).Sum(p => p.Height);
         int width = Panels.Count > 0 ? Panels.Max(p => p.Width) : 0;
         return new Size(Math.Max(width, 1), Math.Max(height, 1));
      }

      protected override void OnLayout(LayoutEventArgs levent)
      {
         if (Panels != null)
         {
            int position = 0;
            int width = Math.Max(ClientSize.Width, Panels.Count > 0 ? Panels.Max(p => p.Width) : 0);
            for (int i = 0; i < Panels.Count; i++)
            {
               Splitters[i].Visible = true;
               Splitters[i].CanDrag = i > 0;
               Splitters[i].UpdateCursor();
               Splitters[i].Bounds = new Rectangle(0, position, width, SplitterThinkness);
               position += SplitterThinkness;
               Panel panel = Panels[i];
               if (IsExpanded(i))
               {
                  panel.Bounds = new Rectangle(0, position, width, panel.Height);
                  position += panel.Height;
               }
            }
         }
      }
   }
}
