using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorriMex.Common.Controls.Proxies
{
    /// <summary>
    /// Proxy of an ItemsControl: item containers, scrolling, and the state of the item that is being
    /// edited through a binding group.
    /// </summary>
    public class ItemsControlProxy : FrameworkElementProxy, IEditingItemsControlProxy
    {
        private const double PixelsPerLine = 16;

        protected ItemsControl Control
        {
            get { return (ItemsControl)Element; }
        }

        /// <summary>
        /// Gets the scroll viewer of the control's template, or null before the template is applied.
        /// </summary>
        public ScrollViewer ScrollViewer
        {
            get { return UIUtils.GetVisualChild<ScrollViewer>(Control); }
        }

        public FrameworkElement ContainerFromItem(object item)
        {
            if (item == null)
            {
                return null;
            }
            return Control.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
        }

        public FrameworkElement CurrentItemContainer()
        {
            return ContainerFromItem(Control.Items.CurrentItem);
        }

        /// <summary>
        /// Returns the item container that holds element, or null if element is not inside one.
        /// </summary>
        public FrameworkElement ContainerFromElement(FrameworkElement element)
        {
            if (element == null)
            {
                return null;
            }
            return ItemsControl.ContainerFromElement(Control, element) as FrameworkElement;
        }

        public object ItemFromContainer(FrameworkElement container)
        {
            return Control.ItemContainerGenerator.ItemFromContainer(container);
        }

        /// <summary>
        /// Scrolls by a mouse wheel delta: one notch scrolls the system's wheel lines, counted in
        /// items when the content scrolls by item and in pixels otherwise.
        /// </summary>
        public void ScrollVertically(double delta)
        {
            ScrollViewer scrollViewer = ScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }

            double lines = delta / Mouse.MouseWheelDeltaForOneLine * SystemParameters.WheelScrollLines;
            double offset = scrollViewer.CanContentScroll ? lines : lines * PixelsPerLine;
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + offset);
        }

        #region IEditingItemsControlProxy

        public bool IsEditing { get; private set; }

        public object CurrentEdit { get; private set; }

        public void NotifyBeginEdit()
        {
            CurrentEdit = Control.Items.CurrentItem;
            IsEditing = true;
        }

        public void NotifyCancelEdit()
        {
            EndEdit();
        }

        public void NotifyCommitEdit()
        {
            EndEdit();
        }

        private void EndEdit()
        {
            CurrentEdit = null;
            IsEditing = false;
        }

        #endregion
    }
}
