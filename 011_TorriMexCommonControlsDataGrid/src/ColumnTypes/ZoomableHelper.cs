/*
 * Shared plumbing for the zoomable columns: it wraps a loaded cell template in a Zoomable, detects
 * clicks that should zoom, and runs the zoom action on a cell.
 */
using System.Windows;
using System.Windows.Controls;

using TorriMex.Common.Utils;

namespace TorriMex.Common.Controls.DataGrid.ColumnTypes
{
    internal static class ZoomableHelper
    {
        public static Zoomable GetContainerForTemplate(DataTemplate dataTemplate)
        {
            DependencyObject dependencyObject = dataTemplate.LoadContent();// This is the internal template of the Zoomable.

            // Temporarily set the DataContext so that bindings of the internal template of Zoomables will work.
            System.Windows.Data.BindingOperations.SetBinding(dependencyObject, FrameworkElement.DataContextProperty, new System.Windows.Data.Binding());
            // The loaded template becomes the Zoomable's Content, which each column's GetTrueChild
            // casts back to FrameworkElement.
            return new Zoomable() { Content = dependencyObject };
        }

        public static bool HasClickAction(DataGridTemplateBaseColumn zoomableColumn, UIElement clickedElement)
        {
            var button = UIUtils.GetAncestor<Button>(clickedElement);
            return button != null;
        }

        public static void ExecuteClickAction(DataGridTemplateBaseColumn zoomableColumn, System.Windows.Controls.DataGridCell cell)
        {
            // Runs CommonCommands.ZoomCommand with a null parameter, targeting the Zoomable found
            // in the cell's visual tree.
            Zoomable element = UIUtils.GetVisualChild<Zoomable>(cell);
            CommonCommands.ZoomCommand.Execute(null, element);
        }
    }
}
