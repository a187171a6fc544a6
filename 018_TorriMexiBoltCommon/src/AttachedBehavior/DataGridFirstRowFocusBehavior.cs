/*
 * Attached bool property that, when set to true on a DataGrid, moves focus onto the grid's first
 * row once the grid has loaded.
 */
using System.Windows;
using TorriMex.Common.Controls.DataGrid;

namespace Torrimex.iBolt.Common.AttachedBehavior
{
    public class DataGridFirstRowFocusBehavior : DependencyObject
    {
        public static DependencyProperty DataGridFocusFirstRowProperty = DependencyProperty.RegisterAttached("DataGridFocusFirstRow",
            typeof(bool),
            typeof(DataGridFirstRowFocusBehavior),
            new PropertyMetadata(false, SelectOnEntryChanged));

        public static bool GetDataGridFocusFirstRow(DependencyObject obj)
        {
            return (bool)obj.GetValue(DataGridFocusFirstRowProperty);
        }

        /// <summary>
        /// Takes a string and parses it; any text other than "true" or "false" (case-insensitive)
        /// leaves focusFirstRow false.
        /// </summary>
        public static void SetDataGridFocusFirstRow(DependencyObject obj, string value)
        {
            bool focusFirstRow;
            bool.TryParse(value, out focusFirstRow);
            obj.SetValue(DataGridFocusFirstRowProperty, focusFirstRow);
        }

        static void SelectOnEntryChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            if (!(bool)args.NewValue) return;

            var dg = d as DataGrid;
            if (dg == null) return;
            // Focus waits for Loaded, and a grid with no items is left alone.
            dg.Loaded += (s, e) =>
                {
                    if (dg.Items.Count > 0)
                        dg.SetFocusOn(0, 1, false);
                };
        }
    }
}
