/*
 * User control hosting the owner-drawn toolbox list. It also keeps a second list box that is never
 * shown and holds the full set of headers and tools that headers restore from. Each row is an
 * IMagicToolBoxPaneItem that paints itself, and the host tracks its own highlighted index apart
 * from the list box's selection. Left clicks and keys move that highlight, repaint only the
 * affected rows, and send clicks and expand/collapse requests to the row's item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorriMex.Studio.Controls;
using TorriMex.Common.Utils;

namespace Studio.VSIntegration.Designer.ToolboxItems
{
	/// <summary>
	/// control will host ListBox by inheriting from usercontrol
	/// </summary>
	public class ToolboxHost : UserControl
	{
        /// <summary>
        /// Shared by every row drawn by any host; the size is in world units.
        /// </summary>
        private static Font font = new Font(CommonEnvironment.GetDefaultFontName(true), 12.0f, FontStyle.Regular, GraphicsUnit.World);
        /// <summary>
        /// Host-side highlight used when drawing, -1 when nothing is highlighted; it can differ
        /// from ItemsListBox.SelectedIndex until a key or click syncs it.
        /// </summary>
        private int selectedIndex = -1;

		public ToolboxHost()
		{
			InitializeComponent();
		}

        #region Getters/Setters

        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                this.selectedIndex = value;
            }
        }

        private ListBox _itemsListBox;
        public ListBox ItemsListBox 
        {
            get
            {
                return _itemsListBox;
            }
        }

        ListBox _allItemsListBox;
        public ListBox AllItemsListBox
        {
            get
            {
                return _allItemsListBox;
            }
        }

        public ToolStripFilterTextBox ToolStripFilterTextBox
        {
            get;
            set;
		}
        #endregion

        #region Init Functions

        void InitializeComponent()
		{
			this.BackColor = System.Drawing.Color.White;
            this._allItemsListBox = new ListBox();
			this._itemsListBox = new ListBox();
			_itemsListBox.DrawMode = DrawMode.OwnerDrawFixed;
			_itemsListBox.BorderStyle = BorderStyle.None;
			_itemsListBox.ItemHeight = 20;
			_itemsListBox.Location = new Point(0, 0);
			_itemsListBox.Size = new Size(this.Width, this.Height);

			this.Controls.Add(_itemsListBox);
		
			AddEventHandlers();

			this.SizeChanged += new EventHandler(ListToolboxHost_SizeChanged);
			this.Resize += new EventHandler(ToolboxHost_Resize);
		
			this.DoubleBuffered = true;
		}
		void AddEventHandlers()
		{
			_itemsListBox.MouseDown += new MouseEventHandler(ItemsListBox_MouseDown);
			_itemsListBox.DrawItem += new DrawItemEventHandler(ItemsListBox_DrawItem);
			_itemsListBox.KeyDown += new KeyEventHandler(ItemsListBox_KeyDown);
		}

		#endregion

		#region Events Functions

		#region OnResize

		/// <summary>
		/// Keeps the visible list filling the whole control.
		/// </summary>
		void ListToolboxHost_SizeChanged(object sender, EventArgs e)
		{
            this._itemsListBox.Width = this.Width;
			this._itemsListBox.Height = this.Height;
		}
		#endregion OnResize

		void ToolboxHost_Resize(object sender, EventArgs e)
		{
			this.Update();
		}

        #region InvalidateItem

        /// <summary>
        /// Repaints a single row; -1 and indexes past the end are ignored, so stale highlights
        /// after items were removed do nothing.
        /// </summary>
        void InvalidateItem(Int32 index)
        {
            if (index != -1 && index < ItemsListBox.Items.Count)
                ItemsListBox.Invalidate(ItemsListBox.GetItemRectangle(index));
        }
        #endregion InvalidateItem

        #region OnMouse

        void ItemsListBox_MouseDown(object sender, MouseEventArgs e)
        {
			if (e.Button == MouseButtons.Left)
				OnMouseClick(e);
		}

		void OnMouseClick(MouseEventArgs e)
		{
			// IndexFromPoint returns a negative value below the last row, where the click is
			// ignored.
			int ItemSelected = ItemsListBox.IndexFromPoint(e.X, e.Y);
			if (ItemSelected >= 0)
			{
				InvalidateItem(SelectedIndex);
				SelectedIndex = ItemSelected;
				InvalidateItem(SelectedIndex);
				// Only a single click reaches ItemClicked; the second press of a double click only
				// moves the highlight.
				if (SelectedIndex != -1 && SelectedIndex < ItemsListBox.Items.Count && e.Clicks < 2)
					((IMagicToolBoxPaneItem)ItemsListBox.Items[SelectedIndex]).ItemClicked(this);
			}
		}
        #endregion OnMouse

        #region OnDrawItem

        void ItemsListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            ListBox control = sender as ListBox;
            if (control == null)
                return;

            if (e.Index == -1)
                return;

            object itemAtIndex = control.Items[e.Index];

            // Rows span the host's full width instead of the list item's bounds.
            Rectangle paintableRect = new Rectangle(e.Bounds.X, e.Bounds.Y, this.Width, e.Bounds.Height);

            ((IMagicToolBoxPaneItem)itemAtIndex).PaintBackground(e.Graphics, paintableRect);

            // Drawn in order: background, then the selection overlay, then the content on top.
            if (SelectedIndex != -1 && SelectedIndex == e.Index)
                ((IMagicToolBoxPaneItem)itemAtIndex).DrawSelectedItem(e.Graphics, paintableRect);

            // A new format per row keeps the right-to-left flag that items may add from reaching
            // the next row.
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Near;
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.EllipsisCharacter;

            ((IMagicToolBoxPaneItem)itemAtIndex).DrawItem(e.Graphics, paintableRect, format, font);
        }
        #endregion OnDrawItem

        #region OnKeyDown

        void ItemsListBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Rows in view, used for paging: a 200-pixel list with 20-pixel rows gives 10.
            int itemsPerPage = ItemsListBox.Height / ItemsListBox.ItemHeight;
            
            switch (e.KeyCode)
            {
                case Keys.Up:   
					{
                        if (ItemsListBox.SelectedIndex > 0)
                            ItemsListBox.SelectedIndex = ItemsListBox.SelectedIndex - 1;
                    }
                    break;
                        
                case Keys.Down:	
					{
                        if (ItemsListBox.SelectedIndex < ItemsListBox.Items.Count - 1)
                            ItemsListBox.SelectedIndex = ItemsListBox.SelectedIndex + 1;
                    }
                    break;
                        
                case Keys.Home:	
					{
                        if (ItemsListBox.Items.Count > 0)
                            ItemsListBox.SelectedIndex = 0;
                    }
                    break;
                        
                case Keys.End:  
					{
                        ItemsListBox.SelectedIndex = ItemsListBox.Items.Count - 1;
                    }
                    break;
                        
                case Keys.PageUp: 
					{
                        ItemsListBox.TopIndex = Math.Max(ItemsListBox.TopIndex - itemsPerPage, 0);
                        if (ItemsListBox.Items.Count > 0)
                            ItemsListBox.SelectedIndex = Math.Max(ItemsListBox.SelectedIndex - itemsPerPage, 0);
                    }
                    break;

                case Keys.PageDown:
					{
                        ItemsListBox.TopIndex = Math.Min(ItemsListBox.TopIndex + itemsPerPage, ItemsListBox.Items.Count - 1);
                        ItemsListBox.SelectedIndex = Math.Min(ItemsListBox.SelectedIndex + itemsPerPage, ItemsListBox.Items.Count - 1);
                    }
                    break;

                case Keys.Right:
                case Keys.Add:
					{
						if (ItemsListBox.SelectedItem != null)
						{
							// Execute corresponding node command
							((IMagicToolBoxPaneItem)ItemsListBox.SelectedItem).ExpandCollapse(true, this);

							e.SuppressKeyPress = true;
						}
					}
					break;

                case Keys.Left:
                case Keys.Subtract:
					{
						// Execute corresponding node command
						if (ItemsListBox.SelectedItem != null)
						{
							((IMagicToolBoxPaneItem)ItemsListBox.SelectedItem).ExpandCollapse(false, this);

							e.SuppressKeyPress = true;
						}
					}
					break;

            }
            
        	// After any key, the host highlight follows the list box selection, and both the old
        	// and new rows are repainted.
        	if (SelectedIndex != ItemsListBox.SelectedIndex)
            {
                InvalidateItem(SelectedIndex);
                SelectedIndex = ItemsListBox.SelectedIndex;
                InvalidateItem(SelectedIndex);
            }

        	// Marking every key as handled keeps the list box's own key handling from running
        	// after this.
        	e.Handled = true;
        }
        #endregion OnKeyDown

        #endregion Events Functions
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parms = base.CreateParams;
                // Composited painting draws the control and its children double-buffered, bottom
                // to top, which reduces flicker.
                parms.ExStyle |= 0x02000000;    // Turn on WS_EX_COMPOSITED
                return parms;
            }
        }

	}

}
