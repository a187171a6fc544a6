/*
 * A tree item that turns mouse, keyboard and drag input into bubbling routed events, sourced at
 * the item, that a parent tree can handle in one place. OnApplyTemplate attaches handlers to the
 * template's Border named "Bd"; without that border, only the constructor's key handler is active.
 * A left press on the border records a start point, and moving past the system drag distance with
 * the button held raises ItemDragStart. A right press selects the item on the tree and raises
 * ItemShowContextMenu. The Apps and Delete keys raise ItemShowContextMenu and ItemDelete, but only
 * for items whose data is an IMgMapperItem.
 */
namespace TorriMex.Common.Controls.MgTreeView
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    using TorriMex.Common.Controls.MgTreeMapper.Models;

    public class MgTreeViewItem : TreeListBoxItem
    {
        private readonly log4net.ILog logger = log4net.LogManager.GetLogger("MgTreeViewItem");

        /// <summary>
        /// The key handler is attached to the item itself here, whether or not the template has a
        /// "Bd" border.
        /// </summary>
        public MgTreeViewItem(MgTreeView parent)
            : base(parent)
        {
            PreviewKeyDown += this.item_KeyDown;
        }

        /// <summary>
        /// An integer dependency property with default 0, so it can be bound or set from styles and
        /// templates.
        /// </summary>
        public static readonly DependencyProperty HighlightedProperty =
            DependencyProperty.Register(
                "Highlighted",
                typeof(int),
                typeof(MgTreeViewItem),
                new UIPropertyMetadata(0));

        public int Highlighted
        {
            get
            {
                return (int)GetValue(HighlightedProperty);
            }

            set
            {
                SetValue(HighlightedProperty, value);
            }
        }

        /// <summary>
        /// Position of the last press on the border, taken relative to the root element by
        /// GetPosition(null); item_MouseMove measures drag distance from this point.
        /// </summary>
        private Point startPoint;

        /// <summary>
        /// True while a left press that began on this item's border is still over it.
        /// </summary>
        private bool leftPressedHere;

        /// <summary>
        /// Calls the GotFocus and then the Selected handlers directly with this item as source,
        /// instead of moving keyboard focus through the input system.
        /// </summary>
        public void SelectOnParentTree()
        {
            OnGotFocus(new RoutedEventArgs(GotFocusEvent, this));
            OnSelected(new RoutedEventArgs(Selector.SelectedEvent, this));
        }

        /// <summary>
        /// Two PreviewMouseDown handlers share the border: one raises ItemShowContextMenu on a
        /// right press, and the other records the drag start and selects on a right press. If the
        /// template has no Border named "Bd", the method returns right after the base call.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var border = Template.FindName("Bd", this) as Border;
            if (border == null)
            {
                return;
            }

            border.DragEnter += this.Bd_DragEnter;
            border.DragLeave += this.Bd_DragLeave;
            border.Drop += this.Bd_Drop;
            border.MouseEnter += this.Bd_MouseEnter;
            border.MouseLeave += this.Bd_MouseLeave;
            border.PreviewMouseDown += this.Bd_PreviewMouseDown;

            border.MouseMove += this.item_MouseMove;
            border.PreviewMouseDown += this.item_previewMouseDown;
            border.PreviewKeyDown += this.item_KeyDown;
        }

        /// <summary>
        /// Unwraps the data object when the DataContext is a TreeListBoxInfo wrapper. Any other
        /// DataContext, including null, yields null, and the drag and key handlers then do nothing.
        /// </summary>
        public object DataItem
        {
            get
            {
                var wrapper = this.DataContext as TreeListBoxInfo;
                if (wrapper != null)
                {
                    return wrapper.DataItem;
                }

                return null;
            }
        }


        /// <summary>
        /// Each drag callback re-raises the original DragEventArgs wrapped in a routed event with
        /// this item as source, so listeners higher up learn which item the drag concerns.
        /// </summary>
        private void Bd_Drop(object sender, DragEventArgs e)
        {
            this.RaiseItemDrop(e);
        }

        private void Bd_DragLeave(object sender, DragEventArgs e)
        {
            this.RaiseItemDragLeave(e);
        }

        private void Bd_DragEnter(object sender, DragEventArgs e)
        {
            this.RaiseItemDragEnter(e);
        }

        /// <summary>
        /// Stores the start point on any press, but arms dragging only when the left button is
        /// down. A right press also makes this item the tree's selection.
        /// </summary>
        private void item_previewMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.startPoint = e.GetPosition(null);
            this.leftPressedHere = e.LeftButton == MouseButtonState.Pressed;
            if (e.RightButton == MouseButtonState.Pressed)
            {
                this.SelectOnParentTree();
            }
        }

        /// <summary>
        /// Raises ItemDragStart when, with the left button still down and the press having begun on
        /// this border, the pointer has moved more than the system minimum on either axis. Example:
        /// with a 4-pixel minimum and a press at (10, 10), moving to (15, 11) exceeds it
        /// horizontally, while (13, 13) exceeds neither axis.
        /// </summary>
        private void item_MouseMove(object sender, MouseEventArgs e)
        {
            var item = this.DataItem as IMgMapperItem;
            if (item == null)
            {
                return;
            }

            var mousePos = e.GetPosition(null);
            var diff = mousePos - this.startPoint;

            if (e.LeftButton == MouseButtonState.Pressed && this.leftPressedHere &&
                (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                 Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance))
            {
                this.RaiseItemDragStart();
            }
        }

        /// <summary>
        /// Reads OriginalSource, so only keys whose original source is an MgTreeViewItem count.
        /// Because PreviewKeyDown tunnels, that item may be a nested one, and it becomes the event
        /// source. Neither key is marked handled.
        /// </summary>
        private void item_KeyDown(object sender, KeyEventArgs e)
        {
            var treeViewItem = e.OriginalSource as MgTreeViewItem;
            if (treeViewItem == null)
            {
                return;
            }

            var item = treeViewItem.DataItem as IMgMapperItem;
            if (item == null) return;                        
            if (e.Key == Key.Apps)
            {            
                RaiseEvent(new RoutedEventArgs(ItemShowContextMenuEvent, treeViewItem));
            }
            else if (e.Key == Key.Delete)
            {
                RaiseEvent(new RoutedEventArgs(ItemDeleteEvent, treeViewItem));
            }
        }

        #region item drop

        /// <summary>
        /// The add and remove accessors route through AddHandler and RemoveHandler, so a handler
        /// also receives this event as it bubbles up from descendant items.
        /// </summary>
        public event RoutedEventHandler<DragEventArgs> ItemDragEnter
        {
            add
            {
                AddHandler(ItemDragEnterEvent, value);
            }

            remove
            {
                RemoveHandler(ItemDragEnterEvent, value);
            }
        }

        private void RaiseItemDragEnter(DragEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs<DragEventArgs>(ItemDragEnterEvent, this, e));
        }

        /// <summary>
        /// Registered as bubbling, so one handler on the tree or any ancestor hears drag-enter for
        /// every item beneath it.
        /// </summary>
        public static readonly RoutedEvent ItemDragEnterEvent = EventManager.RegisterRoutedEvent("ItemDragEnter", RoutingStrategy.Bubble, typeof(RoutedEventHandler<DragEventArgs>), typeof(MgTreeViewItem));

        #endregion

        #region ItemDragLeave

        public event RoutedEventHandler<DragEventArgs> ItemDragLeave
        {
            add
            {
                AddHandler(ItemDragLeaveEvent, value);
            }

            remove
            {
                RemoveHandler(ItemDragLeaveEvent, value);
            }
        }

        private void RaiseItemDragLeave(DragEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs<DragEventArgs>(ItemDragLeaveEvent, this, e));
        }

        public static readonly RoutedEvent ItemDragLeaveEvent = EventManager.RegisterRoutedEvent("ItemDragLeave", RoutingStrategy.Bubble, typeof(RoutedEventHandler<DragEventArgs>), typeof(MgTreeViewItem));

        #endregion

        #region ItemDrop

        public event RoutedEventHandler<DragEventArgs> ItemDrop
        {
            add
            {
                AddHandler(ItemDropEvent, value);
            }

            remove
            {
                RemoveHandler(ItemDropEvent, value);
            }
        }

        private void RaiseItemDrop(DragEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs<DragEventArgs>(ItemDropEvent, this, e));
        }

        public static readonly RoutedEvent ItemDropEvent = EventManager.RegisterRoutedEvent("ItemDrop", RoutingStrategy.Bubble, typeof(RoutedEventHandler<DragEventArgs>), typeof(MgTreeViewItem));

        #endregion

        #region ItemDragStart

        public event RoutedEventHandler ItemDragStart
        {
            add
            {
                AddHandler(ItemDragStartEvent, value);
            }

            remove
            {
                RemoveHandler(ItemDragStartEvent, value);
            }
        }

        private void RaiseItemDragStart()
        {
            RaiseEvent(new RoutedEventArgs(ItemDragStartEvent, this));
        }

        public static readonly RoutedEvent ItemDragStartEvent = EventManager.RegisterRoutedEvent("ItemDragStart", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MgTreeViewItem));

        #endregion

        #region ItemMouseEnter

        public event RoutedEventHandler ItemMouseEnter
        {
            add
            {
                AddHandler(ItemMouseEnterEvent, value);
            }
            remove
            {
                RemoveHandler(ItemMouseEnterEvent, value);
            }
        }

        private void Bd_MouseEnter(object sender, MouseEventArgs e)
        {
            this.OnItemMouseEnter(sender, e);
        }

        /// <summary>
        /// The mouse arguments are dropped; listeners get a plain RoutedEventArgs whose source is
        /// this item.
        /// </summary>
        private void OnItemMouseEnter(object sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(ItemMouseEnterEvent, this));
        }

        public static readonly RoutedEvent ItemMouseEnterEvent = EventManager.RegisterRoutedEvent("ItemMouseEnter", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MgTreeViewItem));

        #endregion

        #region ItemMouseLeave

        public event RoutedEventHandler ItemMouseLeave
        {
            add
            {
                AddHandler(ItemMouseLeaveEvent, value);
            }
            remove
            {
                RemoveHandler(ItemMouseLeaveEvent, value);
            }
        }

        /// <summary>
        /// Leaving the border disarms dragging, so moving back in with the button still held does
        /// not start a drag until a new press lands on this item.
        /// </summary>
        private void Bd_MouseLeave(object sender, MouseEventArgs e)
        {
            this.leftPressedHere = false;
            this.OnItemMouseLeave(sender, e);
        }

        private void OnItemMouseLeave(object sender, MouseEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(ItemMouseLeaveEvent, this));
        }

        public static readonly RoutedEvent ItemMouseLeaveEvent = EventManager.RegisterRoutedEvent("ItemMouseLeave", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MgTreeViewItem));

        #endregion

        #region ItemShowContextMenu

        public event RoutedEventHandler ItemShowContextMenu
        {
            add
            {
                AddHandler(ItemShowContextMenuEvent, value);
            }
            remove
            {
                RemoveHandler(ItemShowContextMenuEvent, value);
            }
        }

        #endregion

        #region ItemDelete

        public event RoutedEventHandler ItemDelete
        {
            add
            {
                AddHandler(ItemDeleteEvent, value);
            }
            remove
            {
                RemoveHandler(ItemDeleteEvent, value);
            }
        }

        #endregion

        #region ItemShowContextMenu

        /// <summary>
        /// A right press raises ItemShowContextMenu with this item as source; left and middle
        /// presses pass through unchanged.
        /// </summary>
        private void Bd_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.RightButton == MouseButtonState.Pressed)
            {
                this.OnPreviewMouseDown(sender, e);
            }
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(ItemShowContextMenuEvent, this));
        }

        public static readonly RoutedEvent ItemShowContextMenuEvent = EventManager.RegisterRoutedEvent("ItemShowContextMenu", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MgTreeViewItem));

        #endregion

        #region ItemDelete

        /// <summary>
        /// Raised by item_KeyDown on Delete, with the item from OriginalSource as source rather
        /// than necessarily this one.
        /// </summary>
        public static readonly RoutedEvent ItemDeleteEvent = EventManager.RegisterRoutedEvent("ItemDelete", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MgTreeViewItem));

        #endregion      

        #region ItemHover

        public static readonly RoutedEvent ItemHoverEvent = EventManager.RegisterRoutedEvent("ItemHover", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MgTreeViewItem));

        public event RoutedEventHandler ItemHover
        {
            add
            {
                AddHandler(ItemHoverEvent, value);
            }
            remove
            {
                RemoveHandler(ItemHoverEvent, value);
            }
        }

        private void OnItemHover(object sender, MouseEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(ItemHoverEvent, this));
        }

        #endregion      
    }
}
