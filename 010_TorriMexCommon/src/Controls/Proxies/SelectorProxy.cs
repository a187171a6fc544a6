using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TorriMex.Common.Controls.Proxies
{
    /// <summary>
    /// Proxy of a Selector: the container of the selected item and scrolling an item into view.
    /// </summary>
    public class SelectorProxy : ItemsControlProxy
    {
        protected Selector Selector
        {
            get { return (Selector)Element; }
        }

        public FrameworkElement SelectedItemContainer()
        {
            return ContainerFromItem(Selector.SelectedItem);
        }

        public virtual void ScrollIntoView(object item)
        {
            var listBox = Selector as ListBox;
            if (listBox != null)
            {
                listBox.ScrollIntoView(item);
                return;
            }

            var container = ContainerFromItem(item);
            if (container != null)
            {
                container.BringIntoView();
            }
        }
    }
}
