/*
 * Keeps DataGrid column widths arranged by a pluggable IColumnDistribution as the viewport, the
 * row header or individual columns change width. Setup queues work at Render priority; that work
 * initializes the distributor, subscribes to width changes and performs a first layout once the
 * grid's ScrollViewer exists, waiting for Loaded when it does not. A redistribution condition,
 * chosen by comparing the total column width with the client area, decides whether a later change
 * triggers DistributeColumns. An AutoResetFlag marks widths the distributor sets itself, so only
 * user resizes of this grid's headers change which condition is in force.
 */
using TorriMex.Common.Controls.Proxies;
using TorriMex.Common.Utils;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace TorriMex.Common.Controls.Extensibility
{
    /// <summary>
    /// IsChangedByUser is true only when mouse capture sits inside a column header belonging to
    /// ColumnOwner.
    /// </summary>
    public class ColumnWidthChangedEventArgs
    {
        public DataGrid ColumnOwner { get; private set; }
        public DataGridColumn Column { get; private set; }
        public bool IsChangedByUser { get; private set; }

        public ColumnWidthChangedEventArgs(DataGrid dg, DataGridColumn column, bool isChangedByUser)
        {
            ColumnOwner = dg;
            Column = column;
            IsChangedByUser = isChangedByUser;
        }
    }

    public class DataGridColumnLayoutExtender : ElementExtenderBase<DataGrid>
    {
        #region Public Interfaces
        /// <summary>
        /// Initialize runs after the ScrollViewer exists and before any other call.
        /// DistributeColumns receives ScrollViewer.ViewportWidth, and SnapTolerance is the margin
        /// within which total column width counts as equal to the client width.
        /// </summary>
        public interface IColumnDistribution
        {
            void Initialize(DataGrid dg);
            void DistributeColumns(double newViewportWidth);
            void OnColumnWidthChanged(ColumnWidthChangedEventArgs args);

            double SnapTolerance { get; }
        }

        /// <summary>
        /// This must be set before Setup's queued action runs, because it is dereferenced without a
        /// null check.
        /// </summary>
        public IColumnDistribution Distributor { get; set; }
        #endregion

        #region Implementation
        protected override void Setup()
        {
            dataGrid = TargetElement;
            dgProxy = (DataGridProxy)TargetElementProxy;

            tableTooLongCondition = new RedistributeWhenDataGridIsShorterThanOverallColumnWidth(dgProxy);
            tableTooShortCondition = new RedistributeWhenDataGridIsLongerThanOverallColumnWidth(dgProxy);

            //
            // Set column widths only when the data grid is fully rendered
            // 

            dataGrid.Dispatcher.Invoke(DispatcherPriority.Render, new Action(() =>
           {
               // Before the template is applied the proxy has no ScrollViewer, so initialization
               // waits for Loaded. The handler unsubscribes itself, so it runs once.
               if (dgProxy.ScrollViewer == null)
               {
                   RoutedEventHandler loadedHandler = null;
                   loadedHandler = (s, a) =>
                   {
                       dataGrid.Loaded -= loadedHandler;
                       InitializeDistributor();
                   };
                   dataGrid.Loaded += loadedHandler;
               }
               else
               {
                   InitializeDistributor();
               }
           }));
        }

        /// <summary>
        /// Width handlers are attached only to the columns that exist at this point; columns added
        /// later are not watched.
        /// </summary>
        private void InitializeDistributor()
        {
            Distributor.Initialize(dataGrid);

            foreach (DataGridColumn column in dataGrid.Columns)
            {
                UIUtils.AddPropertyChangedHandler(column, DataGridColumn.WidthProperty, Column_WidthChanged);
            }

            UIUtils.AddPropertyChangedHandler(dgProxy.ScrollViewer, ScrollViewer.ViewportWidthProperty, DataGrid_SizeChanged);
            UIUtils.AddPropertyChangedHandler(dataGrid, DataGrid.RowHeaderActualWidthProperty, DataGrid_RowHeaderWidthChanged);

            LayoutColumns();
        }

        protected override void Cleanup()
        {
            UIUtils.RemovePropertyChangedHandler(dgProxy.ScrollViewer, ScrollViewer.ViewportWidthProperty, DataGrid_SizeChanged);
            UIUtils.RemovePropertyChangedHandler(dataGrid, DataGrid.RowHeaderActualWidthProperty, DataGrid_RowHeaderWidthChanged);

            foreach (DataGridColumn column in dataGrid.Columns)
            {
                UIUtils.RemovePropertyChangedHandler(column, DataGridColumn.WidthProperty, Column_WidthChanged);
            }
        }

        /// <summary>
        /// The work is deferred to ContextIdle so that layout has settled before widths are read.
        /// Afterwards the condition is chosen again from the resulting widths.
        /// </summary>
        private void DataGrid_SizeChanged(object sender, EventArgs e)
        {
            dataGrid.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
            {
                // The condition first takes a fresh snapshot of the widths and then decides
                // whether to redistribute.
                distributionCondition.UpdateConditions();
                if (distributionCondition.ShouldRedistributeColumns)
                {
                    LayoutColumns();
                }

                UpdateDistributionCondition();
            }));
        }

        /// <summary>
        /// Unlike a viewport change, this runs immediately and keeps the current condition.
        /// </summary>
        private void DataGrid_RowHeaderWidthChanged(object sender, EventArgs changeArgs)
        {
            distributionCondition.UpdateConditions();
            if (distributionCondition.ShouldRedistributeColumns)
            {
                LayoutColumns();
            }
        }

        private void Column_WidthChanged(object sender, EventArgs changeArgs)
        {
            var column = (DataGridColumn)sender;

            //
            // Update distribution condition only when the width change follows
            // a change on the user interface
            //

            var capturedElement = Mouse.Captured as FrameworkElement;
            // A change counts as user-made only when the element holding mouse capture has a
            // DataGridColumnHeader ancestor, and that header's DataGrid is this grid; dragging a
            // header's resize gripper is one such case.
            bool changedByUser = false;
            if (capturedElement != null)
            {
                var colHeader = UIUtils.GetAncestor<DataGridColumnHeader>(capturedElement);
                if (colHeader != null)
                {
                    changedByUser = UIUtils.GetAncestor<DataGrid>(colHeader) == dataGrid;
                }
            }

            // Width changes made while LayoutColumns runs never change the condition, but the
            // distributor is told about every change.
            if (!isUpdatingDataGridWidth.IsSet && changedByUser)
            {
                UpdateDistributionCondition();
            }

            Distributor.OnColumnWidthChanged(new ColumnWidthChangedEventArgs(dataGrid, (DataGridColumn)sender, changedByUser));
        }

        /// <summary>
        /// Example with SnapTolerance 2 and a client width of 800: a total of 795 is below 798 and
        /// selects tableTooLongCondition, which waits until the columns are at least as wide as the
        /// grid. A total of 805 is above 802 and selects tableTooShortCondition. Any total from 798
        /// to 802 always redistributes.
        /// </summary>
        private void UpdateDistributionCondition()
        {
            // Both widths are truncated, so a fractional width such as 799.6 is compared as 799.
            var overallColumnWidth = Math.Truncate(dgProxy.TotalColumnsWidth);
            var dgWidth = Math.Truncate(dgProxy.ColumnsClientAreaWidth);

            if (overallColumnWidth < dgWidth - Distributor.SnapTolerance)
            {
                distributionCondition = tableTooLongCondition;
            }
            else if (overallColumnWidth > dgWidth + Distributor.SnapTolerance)
            {
                distributionCondition = tableTooShortCondition;
            }
            else
            {
                distributionCondition = AlwaysRedistribute.Instance;
            }
        }

        private void LayoutColumns()
        {
            var viewportWidth = dgProxy.ScrollViewer.ViewportWidth;
            // Column_WidthChanged checks isUpdatingDataGridWidth.IsSet to tell the distributor's
            // own width changes from user resizes.
            using (isUpdatingDataGridWidth.Set())
            {
                Distributor.DistributeColumns(viewportWidth);
            }
        }

        public interface IRedistributionCondition
        {
            void UpdateConditions();
            bool ShouldRedistributeColumns { get; }
        }

        private DataGrid dataGrid;
        private IRedistributionCondition tableTooLongCondition;
        private IRedistributionCondition tableTooShortCondition;
        private DataGridProxy dgProxy;
        /// <summary>
        /// Starting with a condition that always redistributes means the first viewport change lays
        /// the columns out.
        /// </summary>
        private IRedistributionCondition distributionCondition = new AlwaysRedistribute();
        private AutoResetFlag isUpdatingDataGridWidth = new AutoResetFlag();

        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }

    /// <summary>
    /// This condition never blocks redistribution and holds no state, so one shared Instance is
    /// enough.
    /// </summary>
    internal class AlwaysRedistribute : DataGridColumnLayoutExtender.IRedistributionCondition
    {
        public void UpdateConditions()
        {
        }

        public bool ShouldRedistributeColumns
        {
            get { return true; }
        }

        public static AlwaysRedistribute Instance
        {
            get { return instance; }
        }

        private static AlwaysRedistribute instance = new AlwaysRedistribute();
    }

    /// <summary>
    /// Handles cases in which the total width of the columns with defined widths is larger than the DG client area
    /// </summary>
    internal class RedistributeWhenDataGridIsShorterThanOverallColumnWidth : DataGridColumnLayoutExtender.IRedistributionCondition
    {
        /// <summary>
        /// The constructor takes a snapshot immediately, so ShouldRedistributeColumns is meaningful
        /// before the first UpdateConditions call.
        /// </summary>
        public RedistributeWhenDataGridIsShorterThanOverallColumnWidth(DataGridProxy dgProxy)
        {
            this.dgProxy = dgProxy;
            UpdateConditions();
        }

        public void UpdateConditions()
        {
            lastKnownDGWidth = Math.Truncate(dgProxy.ColumnsClientAreaWidth);
            lastKnownOverallColumnsWidth = Math.Truncate(dgProxy.TotalColumnsWidth);
        }

        public bool ShouldRedistributeColumns
        {
            get
            {
                // Becomes true once the grid has narrowed to the total column width or less.
                return lastKnownOverallColumnsWidth >= lastKnownDGWidth;
            }
        }

        private DataGridProxy dgProxy;
        private double lastKnownDGWidth;
        private double lastKnownOverallColumnsWidth;
    }

    /// <summary>
    /// Handles cases in which the total width of all columns with defined widths is shorter than the DG client area
    /// </summary>
    internal class RedistributeWhenDataGridIsLongerThanOverallColumnWidth : DataGridColumnLayoutExtender.IRedistributionCondition
    {
        public RedistributeWhenDataGridIsLongerThanOverallColumnWidth(DataGridProxy dgProxy)
        {
            this.dgProxy = dgProxy;
            UpdateConditions();
        }

        public void UpdateConditions()
        {
            lastKnownDGWidth = Math.Truncate(dgProxy.ColumnsClientAreaWidth);
            lastKnownOverallColumnsWidth = Math.Truncate(dgProxy.TotalColumnsWidth);
        }

        public bool ShouldRedistributeColumns
        {
            get
            {
                // Becomes true once the grid has widened to the total column width or more.
                return lastKnownOverallColumnsWidth <= lastKnownDGWidth;
            }
        }

        private DataGridProxy dgProxy;
        private double lastKnownDGWidth;
        private double lastKnownOverallColumnsWidth;
    }
}
