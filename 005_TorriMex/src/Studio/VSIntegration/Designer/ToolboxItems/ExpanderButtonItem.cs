/*
 * Header row in the toolbox list that collapses and expands the group of tool items below it.
 * Collapsing removes the visible items that follow the header, up to the next header. Expanding
 * copies the header's items back from the host's full item list, skipping items that fail an
 * active filter. Drawing paints the expander glyph beside the display name, with a light
 * background or a highlight when selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;
using System.Drawing.Drawing2D;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Properties;

namespace Studio.VSIntegration.Designer.ToolboxItems
{
    /// <summary>
    /// Represents an expander header item contained in the MagicToolboxPane.
    /// </summary>
    public class ExpanderButtonItem : IDisposable, IMagicToolBoxPaneItem
    {
        #region Mambers

        /// <summary>
        /// Starts expanded; DoExpandCollapse flips it before changing the list.
        /// </summary>
        internal Boolean IsExpanded { get; set; } = true;

        /// <summary>
        /// Static brushes and pen are shared by every header and are never disposed here.
        /// </summary>
        static SolidBrush brush = new SolidBrush(Color.Black);
        static SolidBrush backgroundBrush = new SolidBrush(Color.FromArgb(240, 240, 240));
        static Pen borderPen = new Pen(Color.FromArgb(206, 212, 223), 1f);
        
        #endregion Members

        #region DisplayedExpanderButtonItem

        public DisplayedExpanderButtonItem DisplayedExpanderButtonItem { get; set; }
        #endregion DisplayedExpanderButtonItem

        #region DrawExpanderButtonItem

        /// <summary>
        /// Draws the expander glyph and its display name
        /// </summary>
        public void DrawExpanderButtonItem(Graphics g, Rectangle rect, StringFormat format, Font font)
        {
            // image of expander 
            Bitmap alpha = Resources.alpha;
            // The glyph is vertically centred at the row's left edge: with a row height of 20 and
            // a bitmap height of 16, it is placed 10 - 8 = 2 pixels below the row top.
            Rectangle imageRect = new Rectangle(rect.Location.X, rect.Location.Y + (rect.Height / 2) - (alpha.Height / 2), alpha.Width, alpha.Height);
            ExpanderRenderer.RenderExpander(g, imageRect, IsExpanded, Color.Transparent, SystemColors.WindowText);

            // String rect
            Rectangle stringRect = new Rectangle(rect.Location.X + alpha.Width, rect.Location.Y, rect.Width - imageRect.Width - SystemInformation.VerticalScrollBarWidth, rect.Height);
            if (StudioEnvironment.IsHebrew)
            {
                // This changes the StringFormat passed in by the caller, not a copy.
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                // For right-to-left text the width shrinks by the rectangle's X offset.
                stringRect.Width = stringRect.Width - stringRect.X;
            }

            g.DrawString(DisplayedExpanderButtonItem.ExpanderDisplayName, font, brush, stringRect, format);
        }
        #endregion DrawExpanderButtonItem

        #region ExpandCollapseItems

        /// <summary>
        /// Expands or collapses items in the toolBox
        /// </summary>
        void DoExpandCollapse(Int32 pressedExpanderIndex, ToolboxHost toolBoxHost)
        {
            ListBox itemsListBox = toolBoxHost.ItemsListBox;
            ListBox allItemsListBox = toolBoxHost.AllItemsListBox;
            itemsListBox.BeginUpdate();
            // The state before toggling picks the branch: a header that was expanded is now
            // collapsed.
            bool isExpanded = ((ExpanderButtonItem)itemsListBox.Items[pressedExpanderIndex]).IsExpanded;
            ((ExpanderButtonItem)itemsListBox.Items[pressedExpanderIndex]).IsExpanded = !isExpanded;

            if (isExpanded)
            {
                for (int i = pressedExpanderIndex + 1; i < itemsListBox.Items.Count; i++ )
                {
                    if (itemsListBox.Items[i] is MagicToolboxItemBase)
                    {
                        itemsListBox.Items.RemoveAt(i);
                        // Stepping i back after RemoveAt keeps the next item, which has moved into
                        // slot i, from being skipped.
                        i--;
                    }
                    else if (itemsListBox.Items[i] is ExpanderButtonItem)
                    {
                        // Removal ends at the next header, or at the end of the list when this is
                        // the last group.
                        break;
                    }
                }
            }
            else
            {
                int indexTobeInserted = pressedExpanderIndex + 1;
                // The header's position in the full list locates its group's items, since the
                // visible list may lack some of them.
                int startNewIndex = allItemsListBox.Items.IndexOf(itemsListBox.Items[pressedExpanderIndex]);
                for (int i = startNewIndex + 1; i < allItemsListBox.Items.Count; i++)
                {
                    MagicToolboxItemBase toolboxItem = allItemsListBox.Items[i] as MagicToolboxItemBase;
                    //dont catch the items when we filter them with the filter mechanizem
                    if (toolboxItem != null && ((!toolBoxHost.ToolStripFilterTextBox.IsFilterSet) || (toolBoxHost.ToolStripFilterTextBox.IsFilterSet && toolboxItem.MeetsCondition(toolBoxHost.ToolStripFilterTextBox.InnerTextBox.Text))))
                    {
                        // Inserting at a running index keeps the restored items in their order
                        // from the full list.
                        itemsListBox.Items.Insert(indexTobeInserted, toolboxItem);
                        indexTobeInserted++;
                    }
                    else if (allItemsListBox.Items[i] is ExpanderButtonItem)
                        break;
                }
            }

            itemsListBox.EndUpdate();
        }
        #endregion ExpandCollapseItems

        #region Dispose

        /// <summary>
        /// Only drops the reference to the displayed item; the static drawing objects stay in use.
        /// </summary>
        public void Dispose()
        {
            DisplayedExpanderButtonItem = null;
        }

        #endregion Dispose

        #region IMagicToolBoxPaneItem interface

        public void ItemClicked(ToolboxHost toolBoxHost )
        {
            // The list box's selected index is taken as this header's position in the visible
            // list.
            DoExpandCollapse(toolBoxHost.ItemsListBox.SelectedIndex, toolBoxHost);
        }

        public void DrawItem(Graphics g, Rectangle rect, StringFormat format, Font font)
        {
            DrawExpanderButtonItem(g, rect, format, font);
        }

        public void ExpandCollapse(bool shouldExpand,ToolboxHost toolBoxHost)
        {
            int pressedExpanderIndex = toolBoxHost.ItemsListBox.Items.IndexOf(this);
            // Toggles only when the requested state differs from the current one, so repeated
            // Right or Left keys do nothing.
            if ((IsExpanded && !shouldExpand) || (!IsExpanded && shouldExpand))
                DoExpandCollapse(pressedExpanderIndex, toolBoxHost);
        }

        public void PaintBackground(Graphics g, Rectangle rect)
        {
            rect = ChangeRectForBackground(rect);
            g.FillRectangle(backgroundBrush, rect);
            g.DrawRectangle(borderPen, rect);
        }

        /// <summary>
        /// Narrows the row so outlines of adjacent headers do not touch: (0,0,200,20) becomes
        /// (2,0,196,18).
        /// </summary>
        private static Rectangle ChangeRectForBackground(Rectangle rect)
        {
            rect.Height = rect.Height - 2;
            rect.Width = rect.Width - 4;
            rect.X = rect.X + 2;
            return rect;
        }

        /// <summary>
        /// Always true, so headers are never hidden by the filter.
        /// </summary>
        public  bool MeetsCondition(string filter)
        {
            return true;
        }

        public  void DrawSelectedItem(Graphics g, Rectangle rect)
        {

            rect = ChangeRectForBackground(rect);
            // Vertical gradient from translucent white to a more opaque moccasin, drawn over the
            // narrowed row.
            using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, Color.FromArgb(100, Color.White), Color.FromArgb(200, Color.Moccasin), LinearGradientMode.Vertical))
            {
                g.FillRectangle(linearGradientBrush, rect);
            }

            g.DrawRectangle(Pens.Moccasin, rect);
        }

        #endregion IMagicToolBoxPaneItem interface
    }
}
