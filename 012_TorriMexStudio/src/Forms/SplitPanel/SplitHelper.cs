using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TorriMex.Studio.Forms.SplitPanel
{
    /// <summary>
    /// Class which should split a grid into several panes.
    /// </summary>
    public abstract class SplitHelper
    {
        #region Private Members

        /// <summary>
        /// Splitter grid to split.
        /// </summary>
        private Grid grid;

        /// <summary>
        /// Explicit splitter style; null means the grid's implicit one is used.
        /// </summary>
        private Style gridSplitterStyle;


        #endregion

        #region Abstract fields and methods

        /// <summary>
        /// Creates a new splitter-Pane pair in the grid, adds them to the grid 
        /// at speciefied index and removes the table with full size
        /// </summary>
        /// <param name="splitterGrid">Split grid to which the pair should be added.</param>
        /// <param name="index">_Splitter index in the specified grid.</param>
        /// <param name="paneProportionWeight">Split proportion for the newly created Pane.</param>
        /// <returns>Created SplitPane control.</returns>
        /// <exception cref="ApplicationException">Thrown if the split pair could not be created.</exception>
        public abstract SplitPane AddSplitPane(Grid splitterGrid, int index, double paneProportionWeight);

        /// <summary>
        /// Creates a new splitter-Pane pair in the grid, adds them to the grid
        /// </summary>
        /// <param name="splitterGrid">Split grid to which the pair should be added.</param>
        /// <param name="paneProportionWeight">Split proportion for the newly created Pane.</param>
        /// <returns>Created SplitPane control.</returns>
        /// <exception cref="ApplicationException">Thrown if the split pair could not be created.</exception>
        public abstract SplitPane AddSplitPane(Grid splitterGrid, double paneProportionWeight);

        /// <summary>
        /// Removes the splitter-Pane pair from the grid
        /// </summary>
        /// <param name="pane">Pane to remove.</param>
        /// <param name="splitterGrid">Split grid to which the pair should be added</param>
        /// <exception cref="ApplicationException">Thrown if the split pair could not be removed.</exception>
        public abstract void RemoveSplitPane(SplitPane pane, Grid splitterGrid);

        /// <summary>
        /// Updates the weight of the split pane.
        /// </summary>
        /// <param name="splitterGrid">"List" of rows of the split group.</param>
        /// <param name="index">Index of the window to resize.</param>
        /// <param name="gridLenght">Grid Lenght which should be applied.</param>
        public abstract void UpdateProportion(Grid splitterGrid, int index, GridLength gridLenght);

        /// <summary>
        /// Gets the proportion of the split control.
        /// </summary>
        /// <param name="control">Control for which the proportion should be returned.</param>
        /// <returns>Control proportion.</returns>
        public abstract double GetProportion(Control control);

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the split should be stretched.
        /// </summary>
        /// <value>
        /// <c>True</c> if the splitter should strech the distribution size to gridmax height, otherwise <c>False</c>.
        /// </value>		 
        public bool IsStretched { get; set; }

        /// <summary>
        /// Gets or sets the GridSplitter style.
        /// </summary>
        public Style GridSplitterStyle
        {
            // Only subclasses read the style; anyone may set it.
            protected get
            {
                if (gridSplitterStyle != null)
                {
                    return gridSplitterStyle;
                }

                // Without an explicit style, this falls back to the implicit GridSplitter style
                // found from the split grid upward; FindResource throws when none exists.
                return (Style)grid.FindResource(typeof(GridSplitter));
            }

            set
            {
                gridSplitterStyle = value;
            }
        }

        /// <summary>
		/// Gets or sets the value of the spliter length.
		/// </summary>
		public double SplitterLength { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs a new instance of the SplitHelper class.
        /// </summary>
        /// <param name="grid">Grid which should be split.</param>
        public SplitHelper(Grid grid)
        {
            // Used only for the style lookup; the methods act on the grid passed to them.
            this.grid = grid;
        }


        #endregion

        #region Methods

        /// <summary>
		/// Return list of current proportions in splitterGrid.
		/// </summary>
		/// <param name="splitterGrid">Grid which should return proportions.</param>
		/// <returns>List of proportions</returns>
		public List<double> GetProportions(Grid splitterGrid)
        {

            List<double> proportions = new List<double>();

            // Every child must be a Control or the loop cast throws; splitters are skipped. Sizes
            // come in Children order, not grid position.
            foreach (Control control in splitterGrid.Children)
            {
                if (control is SplitPane)
                {
                    // Actual pixel size, not the star weight.
                    proportions.Add(this.GetProportion(control));
                }
            }

            return proportions;
        }

        /// <summary>
        /// Sets a list of proportions to the splitter.
        /// </summary>
        /// <param name="splitterGrid">Grid group on which the proportions should be set.</param>
        /// <param name="proportions">List of proportions.</param>
        public void SetProportions(Grid splitterGrid, List<double> proportions)
        {
            // Panes sit on every second row or column with splitters between, so proportion i goes
            // to index 2*i: 0, 2, 4 and so on.
            int rowIndex = -2;

            int i = 0;

            foreach (double proportion in proportions)
            {
                // Pixel sizes become star weights, which keeps the ratio: heights 200 and 600 give
                // 200* and 600*, a 1:3 split.
                this.UpdateProportion(splitterGrid, rowIndex + 2, 
                    new GridLength(proportions[i], GridUnitType.Star));
                rowIndex += 2;
                i++;
            }
        }

        /// <summary>
        /// Removes a pane of a stretched split, where splitters sit only between panes: the pane
        /// leaves with the splitter before it, the first pane with the one after it, and a lone
        /// pane alone.
        /// </summary>
        /// <param name="pane">Pane to remove.</param>
        /// <param name="splitterGrid">Split grid that holds the pane.</param>
        /// <param name="indexProperty">Grid.RowProperty or Grid.ColumnProperty.</param>
        /// <param name="definitions">The grid's row or column definitions.</param>
        protected static void RemoveStretchedSplitPane(SplitPane pane, Grid splitterGrid, DependencyProperty indexProperty, IList definitions)
        {
            int paneIndex = (pane.GetValue(indexProperty) as int?).Value;
            int splitterIndex = paneIndex > 0 ? paneIndex - 1 : paneIndex + 1;
            int removed = 1;
            GridSplitter splitter = null;

            foreach (var item in splitterGrid.Children)
            {
                if (item is GridSplitter && ((item as GridSplitter).GetValue(indexProperty) as int?) == splitterIndex)
                {
                    splitter = item as GridSplitter;
                }
            }

            splitterGrid.Children.Remove(pane);
            definitions.RemoveAt(paneIndex);

            if (splitter != null)
            {
                // With the pane's row or column gone, the splitter's is the lower of the two.
                splitterGrid.Children.Remove(splitter);
                definitions.RemoveAt(paneIndex > 0 ? splitterIndex : paneIndex);
                removed = 2;
            }

            // Children after the removed rows or columns move back by as many.
            for (int i = 0; i < splitterGrid.Children.Count; i++)
            {
                var indexValue = splitterGrid.Children[i].GetValue(indexProperty) as int?;

                if (indexValue > paneIndex)
                {
                    splitterGrid.Children[i].SetValue(indexProperty, indexValue - removed);
                }
            }
        }

        #endregion
    }
}
