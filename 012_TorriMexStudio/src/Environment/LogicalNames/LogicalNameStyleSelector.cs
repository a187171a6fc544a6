/*
 * Chooses the tree style for logical name nodes. Container nodes get the ReadOnlyFolderStyle
 * resource when it can be found from the container; every other item, or a missing resource, falls
 * back to the default style.
 */
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Environment.LogicalNames
{
    internal class LogicalNameStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            Style style = null;

            if (((HierarchyItemView)item).Data is LogicalNameContainer)
                style = (Style)((FrameworkElement)container).TryFindResource("ReadOnlyFolderStyle");

            if (style != null)
                return style;

            return base.SelectStyle(item, container);
        }
    }
}
