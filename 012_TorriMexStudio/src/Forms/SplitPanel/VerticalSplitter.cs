using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TorriMex.Studio.Forms.SplitPanel
{
    /// <summary>
    /// Splitter which splits the grid vertically.
    /// </summary>
    public class VerticalSplitter : SplitHelper
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Panes are stacked in rows. Unstretched, each pane row is followed by its own splitter
        /// row; stretched, splitters sit only between panes.
        /// </summary>
        public VerticalSplitter(Grid grid)
            : base(grid)
        {
        }

        /// <summary>
        /// Adds a new splitter-Pane pair in the grid at specified index, 
        /// adds them to the grid.
        /// </summary>
        /// <param name="splitterGrid">Split grid to which the pair should be added.</param>
        /// <param name="index">_Splitter index in the specified grid.</param>
        /// <param name="paneProportionWeight">Split proportion for the newly created Pane.</param>
        /// <returns>Newly created SplitPane control.</returns>
        public override SplitPane AddSplitPane(Grid splitterGrid, int index, double paneProportionWeight)
        {
            SplitPane newPane = null;
            if (!this.IsStretched)
            {
                //index => child index 
                // +2 (one for each column splitter and pane on the left side)
                int newPaneIndex = index * 2;
                int newSplitterIndex = newPaneIndex + 1;

                for (int i = 0; i < splitterGrid.Children.Count; i++)
                {
                    var rowValue = splitterGrid.Children[i].GetValue(Grid.RowProperty) as int?;

                    if (rowValue >= newPaneIndex)
                    {
                        splitterGrid.Children[i].SetValue(Grid.RowProperty, rowValue + 2);
                    }
                }

                newPane = this.AddPane(splitterGrid, newPaneIndex, paneProportionWeight);
                // The pane goes in before the splitter; both inserts shift rows by position, so
                // this order keeps the splitter right after the pane.
                this.AddSplitterLine(splitterGrid, newSplitterIndex);
            }
            else
            {
                // The first pane gets no splitter; later ones get a splitter row between the last
                // pane and the new one.
                if (splitterGrid.RowDefinitions.Count > 0)
                {
                    this.AddSplitterLine(splitterGrid, splitterGrid.RowDefinitions.Count);
                }

                newPane = this.AddPane(splitterGrid, splitterGrid.RowDefinitions.Count, paneProportionWeight);
            }

            return newPane;
        }

        /// <summary>
        /// Creates a new splitter-Pane pair in the grid, adds them to the grid
        /// </summary>
        /// <param name="splitterGrid">Split grid to which the pair should be added.</param>
        /// <param name="paneProportionWeight">Split proportion for the newly created Pane.</param>
        /// <returns>Newly created SplitPane control.</returns>
        public override SplitPane AddSplitPane(Grid splitterGrid, double paneProportionWeight)
        {
            // Appends after the last pane: with two unstretched panes there are four rows, giving
            // index 2 and pane row 4.
            return this.AddSplitPane(splitterGrid, splitterGrid.RowDefinitions.Count / 2, paneProportionWeight);
        }

        /// <summary>
        /// Removes the splitter-Pane pair from the grid
        /// </summary>
        /// <param name="paneToRemove">Pane to remove.</param>
        /// <param name="splitterGrid">Split grid to which the pair should be added</param>
        public override void RemoveSplitPane(SplitPane paneToRemove, Grid splitterGrid)
        {
            if (!this.IsStretched)
            {
                // It is not enough to just look for the splitter and remove both,
                // because we are in the InsertWindow mode, where the other window
                // may not have a splitter that we could remove.
                // Thus, we will find the pane and remove a splitter behind it.
                SplitPane pane = null;
                GridSplitter splitter = null;
                int paneRowIndex = -1;
                int splitterRowIndex = -1;

                // First find the pane that will be closed
                foreach (var item in splitterGrid.Children)
                {
                    // Once the pane is found, later panes are no longer examined.
                    if (item is SplitPane && paneRowIndex == -1)
                    {
                        pane = item as SplitPane;

                        // Check if this is the pane we are searching for
                        if (pane == paneToRemove)
                        {
                            paneRowIndex = (pane.GetValue(Grid.RowProperty) as int?).Value;
                        }
                    }

                    // If we have found the pane, then check if there is
                    // a splitter behind it. Break if we find it.
                    if (item is GridSplitter && paneRowIndex > -1)
                    {
                        splitter = item as GridSplitter;
                        splitterRowIndex = (splitter.GetValue(Grid.RowProperty) as int?).Value;

                        if (splitterRowIndex == paneRowIndex + 1)
                        {
                            // We found it!
                            break;
                        }
                        else
                        {
                            splitter = null;
                        }
                    }
                }

                // Check if we actually found something to remove
                if (paneRowIndex > -1 && splitterRowIndex > -1)
                {
                    RowDefinition paneRow = splitterGrid.RowDefinitions[paneRowIndex];
                    RowDefinition splitterRow = splitterGrid.RowDefinitions[splitterRowIndex];

                    // The splitter row goes first because it has the higher index, so paneRowIndex
                    // stays valid for the second removal.
                    splitterGrid.Children.Remove(splitter);
                    splitterGrid.RowDefinitions.RemoveAt(splitterRowIndex);

                    splitterGrid.Children.Remove(pane);
                    splitterGrid.RowDefinitions.RemoveAt(paneRowIndex);

                    // Children below the removed pair move up two rows: with the pair on rows 2
                    // and 3, rows 4 and 5 become rows 2 and 3.
                    for (int i = 0; i < splitterGrid.Children.Count; i++)
                    {
                        var rowValue = splitterGrid.Children[i].GetValue(Grid.RowProperty) as int?;

                        if (rowValue > splitterRowIndex)
                        {
                            splitterGrid.Children[i].SetValue(Grid.RowProperty, rowValue - 2);
                        }
                    }
                }
            }
            else
            {
                RemoveStretchedSplitPane(paneToRemove, splitterGrid, Grid.RowProperty, splitterGrid.RowDefinitions);
            }
        }

        private SplitPane AddPane(Grid splitterGrid, int index, double paneProportionWeight)
        {
            RowDefinition pondRow = new RowDefinition();
            // A star height makes the weight relative to the other pane rows.
            pondRow.Height = new GridLength(paneProportionWeight, GridUnitType.Star);
            splitterGrid.RowDefinitions.Insert(index, pondRow);
            int row = splitterGrid.RowDefinitions.IndexOf(pondRow);

            // Prepare split pane
            SplitPane pane = new SplitPane();
            pane.SetValue(Grid.RowProperty, index);
            var binding = new Binding("MinHeight") { Source = pane };
            // The row's minimum height follows the pane's MinHeight, so dragging a splitter cannot
            // shrink the row below it.
            pondRow.SetBinding(RowDefinition.MinHeightProperty, binding);
            // Inserted at the row's index, so Children stay in row order.
            splitterGrid.Children.Insert(index, pane);

            return pane;
        }

        private void AddSplitterLine(Grid splitterGrid, int index)
        {
            // Auto height, so the row is as tall as the splitter's style makes it.
            splitterGrid.RowDefinitions.Insert(index, new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            GridSplitter newSplitter = new GridSplitter();

            newSplitter.ResizeDirection = GridResizeDirection.Rows;
            newSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            newSplitter.VerticalAlignment = VerticalAlignment.Bottom;
            newSplitter.ShowsPreview = true;
            newSplitter.Focusable = false;
            newSplitter.Style = this.GridSplitterStyle;
            // Stretched, the splitter sits between two panes and resizes both. Unstretched, it
            // sits below its own pane and resizes that pane's row and its own row.
            newSplitter.ResizeBehavior = this.IsStretched ? GridResizeBehavior.PreviousAndNext : GridResizeBehavior.PreviousAndCurrent;
            newSplitter.SetValue(Grid.RowProperty, index);
            splitterGrid.Children.Insert(index, newSplitter);
        }

        /// <summary>
        /// Updates the weight of the split pane.
        /// </summary>
        /// <param name="splitterGrid">"List" of rows of the split group.</param>
        /// <param name="index">Index of the window to resize.</param>
        /// <param name="gridLenght">Grid Lenght which should be applied.</param>
        public override void UpdateProportion(Grid splitterGrid, int index, GridLength gridLenght)
        {
            // Precondition: index must be below RowDefinitions.Count, or the indexer throws.
            if (splitterGrid.RowDefinitions[index] != null)
            {
                splitterGrid.RowDefinitions[index].Height = gridLenght;
            }
        }

        /// <summary>
        /// Gets the proportion of the split control.
        /// </summary>
        /// <param name="control">Control for which the proportion should be returned.</param>
        /// <returns>Control proportion.</returns>
        public override double GetProportion(Control control)
        {
            // Height in device-independent pixels; zero before the first layout pass.
            return control.ActualHeight;
        }
    }
}
