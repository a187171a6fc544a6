using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Studio.Forms.SplitPanel
{
    /// <summary>
    /// Splitter which splits the grid horizontally.
    /// </summary>
    internal class HorizontalSplitter : SplitHelper
    {
        /// <summary>
        /// Panes sit side by side in columns that alternate pane, splitter, pane; only panes after
        /// the first get a splitter column before them.
        /// </summary>
        public HorizontalSplitter(Grid grid)
            : base(grid)
        {
        }

        /// <summary>
        /// Creates a new splitter-Pane pair in the grid, adds them to the grid
        /// </summary>
        /// <param name="splitterGrid">Split grid to which the pair should be added.</param>
        /// <param name="paneProportionWeight">Split proportion for the newly created Pane.</param>
        /// <returns>Newly created SplitPane control.</returns>
        public override SplitPane AddSplitPane(Grid splitterGrid, double paneProportionWeight)
        {
            SplitPane pane;

            // Example: with one pane in column 0, the splitter goes into column 1 and the new pane
            // into column 2.
            if (splitterGrid.ColumnDefinitions.Count > 0)
            {
                // Add new column, as it is not the first one
                splitterGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(paneProportionWeight, GridUnitType.Auto) });

                GridSplitter splitter = new GridSplitter();
                splitter.ResizeDirection = GridResizeDirection.Columns;
                splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
                splitter.VerticalAlignment = VerticalAlignment.Stretch;
                splitter.ShowsPreview = true;
                splitter.Focusable = false;
                splitter.Style = this.GridSplitterStyle;
                splitter.ResizeBehavior = GridResizeBehavior.PreviousAndNext;
                // The splitter takes the column just added, between the previous pane and the new
                // one, and PreviousAndNext resizes both of them.
                splitter.SetValue(Grid.ColumnProperty, splitterGrid.ColumnDefinitions.Count - 1);
                splitterGrid.Children.Add(splitter);
            }

            // Every new pane column starts at one star, so panes share the width equally until
            // proportions are set.
            splitterGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            pane = new SplitPane();
            pane.SetValue(Grid.ColumnProperty, splitterGrid.ColumnDefinitions.Count - 1);
            splitterGrid.Children.Add(pane);

            return pane;
        }

        /// <summary>
        /// Creates a new splitter-Pane pair in the grid, adds them to the grid.
        /// </summary>
        /// <param name="splitterGrid">Split grid to which the pair should be added.</param>
        /// <param name="paneProportionWeight">Split proportion for the newly created Pane.</param>
        /// <returns>Newly created SplitPane control.</returns>
        public override SplitPane AddSplitPane(Grid splitterGrid, int index, double paneProportionWeight)
        {
            // The index is ignored; the pane is always appended as the rightmost column.
            return AddSplitPane(splitterGrid, paneProportionWeight);
        }

        /// <summary>
        /// Removes the splitter-Pane pair from the grid
        /// </summary>
        /// <param name="pane">Pane to remove.</param>
        /// <param name="splitterGrid">Split grid to which the pair should be added</param>
        public override void RemoveSplitPane(SplitPane pane, Grid splitterGrid)
        {
            // Panes here always sit as in the stretched layout, one splitter between two panes.
            RemoveStretchedSplitPane(pane, splitterGrid, Grid.ColumnProperty, splitterGrid.ColumnDefinitions);
        }

        /// <summary>
        /// Updates the weight of the split pane.
        /// </summary>
        /// <param name="splitterGrid">"List" of rows of the split group.</param>
        /// <param name="index">Index of the window to resize.</param>
        /// <param name="gridLenght">Grid Lenght which should be applied.</param>
        public override void UpdateProportion(Grid splitterGrid, int index, GridLength gridLenght)
        {
            // An index with no column is silently ignored.
            if (splitterGrid.ColumnDefinitions.Count > index)
            {
                if (splitterGrid.ColumnDefinitions[index] != null)
                    splitterGrid.ColumnDefinitions[index].Width = gridLenght;
            }
            else
            {
                //no column for specified index found, cannot set the width
            }
        }

        /// <summary>
        /// Gets the proportion of the split control.
        /// </summary>
        /// <param name="control">Control for which the proportion should be returned.</param>
        /// <returns>Control proportion.</returns>
        public override double GetProportion(Control control)
        {
            // Width in device-independent pixels; zero before the first layout pass.
            return control.ActualWidth;
        }
    }
}
