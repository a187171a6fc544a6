/*
 * Spreads a DataGrid's free width over its columns according to each column's ColumnLayoutRule,
 * stored per column as an attached property. Initialize must run first: it caches the grid, its
 * DataGridProxy and a width calculator, and rescales the rules' proportions so they sum to one.
 * DistributeColumns then hands every rule the width left after the row header and the fixed
 * columns. OnColumnWidthChanged re-runs the distribution for changes not made by the user, then
 * records each column's share of the redistributable width as its new proportion. Width changes
 * raised while this object resizes columns are ignored through a shared flag.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using TorriMex.Common.Controls.Proxies;
using TorriMex.Common.Utils;
using log4net;

namespace TorriMex.Common.Controls.Extensibility
{
    /// <summary>
    /// Distributes the available width among the columns of a DataGrid according to their layout rules.
    /// </summary>
    public class ProportionalColumnDistribution : DataGridColumnLayoutExtender.IColumnDistribution
    {
        static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Columns without an explicit rule read the metadata default, which is one
        /// AutoWidthLayoutRule instance shared by all of them.
        /// </summary>
        public static readonly DependencyProperty ColumnLayoutRuleProperty = DependencyProperty.RegisterAttached("ColumnLayoutRule", typeof(ColumnLayoutRule), typeof(ProportionalColumnDistribution), new UIPropertyMetadata(new AutoWidthLayoutRule()));

        public static ColumnLayoutRule GetColumnLayoutRule(DependencyObject obj)
        {
            return (ColumnLayoutRule)obj.GetValue(ColumnLayoutRuleProperty);
        }

        public static void SetColumnLayoutRule(DependencyObject obj, ColumnLayoutRule value)
        {
            obj.SetValue(ColumnLayoutRuleProperty, value);
        }

        private RedistributableWidthCalculator redistributableWidthCalculator;
        private double lastKnownViewportWidth;
        /// <summary>
        /// Pixel tolerance; this class only stores it, and LimitedProportionalColumnDistribution
        /// uses it to decide when leftover width is small enough to stop.
        /// </summary>
        private double snapTolerance = 5;

        /// <summary>
        /// Set while this object changes column widths itself, so OnColumnWidthChanged can tell
        /// those changes from outside ones; subclasses use the same flag.
        /// </summary>
        protected AutoResetFlag IgnoreColumnWidthChanges { get; private set; }

        protected DataGrid DataGrid { get; private set; }

        protected DataGridProxy DataGridProxy { get; private set; }

        public ProportionalColumnDistribution()
        {
            IgnoreColumnWidthChanges = new AutoResetFlag();
        }

        public double SnapTolerance
        {
            get { return snapTolerance; }
            set { snapTolerance = value; }
        }

        public virtual void Initialize(DataGrid dg)
        {
            DataGrid = dg;
            DataGridProxy = (DataGridProxy)FrameworkElementProxy.GetProxy(dg);
            redistributableWidthCalculator = new RedistributableWidthCalculator(dg);
            NormalizeProportions();
        }

        public virtual void DistributeColumns(double newViewportWidth)
        {
            using (IgnoreColumnWidthChanges.Set())
            {
                log.Debug("Redistributing with " + GetType().Name);
                // Example: viewport 800, row header 20 and fixed columns of 100 and 80 give 800 -
                // 20 - 180 - 1 = 599 for the rules to share.
                double redistributableWidth = redistributableWidthCalculator.GetRedistributableWidth(newViewportWidth) - 1;
                log.Debug("Redistributable width: " + redistributableWidth);
                foreach (DataGridColumn column in DataGrid.Columns)
                {
                    GetColumnLayoutRule(column).UpdateColumnWidth(column, redistributableWidth);
                }
                // Remembered so a later non-user width change can repeat the distribution with the
                // same viewport.
                lastKnownViewportWidth = newViewportWidth;
            }
        }

        public virtual void OnColumnWidthChanged(ColumnWidthChangedEventArgs args)
        {
            if (IgnoreColumnWidthChanges.IsSet)
            {
                return;
            }

            log.Debug("Column width changed: " + args.Column.Header + ", " + args.Column.Width.DisplayValue);

            // Zero means DistributeColumns has not run yet, so there is no viewport to
            // redistribute against; changes made by the user are only turned into new proportions.
            if (!args.IsChangedByUser && lastKnownViewportWidth > 0)
            {
                DistributeColumns(lastKnownViewportWidth);
            }

            UpdateProportions();
        }

        private void NormalizeProportions()
        {
            List<ColumnLayoutRule> rules = new List<ColumnLayoutRule>();
            double totalProportion = 0;
            foreach (DataGridColumn column in DataGrid.Columns)
            {
                ColumnLayoutRule rule = GetColumnLayoutRule(column);
                // Infinite proportions are left out of the sum, and dividing keeps them infinite;
                // finite proportions 1 and 3 become 0.25 and 0.75.
                if (!double.IsInfinity(rule.Proportion))
                {
                    totalProportion += rule.Proportion;
                }
                rules.Add(rule);
            }

            foreach (ColumnLayoutRule rule in rules)
            {
                rule.Proportion /= totalProportion;
            }
        }

        protected void UpdateProportions()
        {
            double totalWidth = GetTotalProportionalColumnsWidth();
            foreach (DataGridColumn column in DataGrid.Columns)
            {
                // Each column gets its width divided by the redistributable total, so widths 200
                // and 600 give 0.25 and 0.75; columns outside that total get the same ratio of
                // their own width.
                GetColumnLayoutRule(column).Proportion = column.Width.DisplayValue / totalWidth;
            }
        }

        private double GetTotalProportionalColumnsWidth()
        {
            double totalWidth = 0;
            foreach (DataGridColumn column in DataGrid.Columns)
            {
                if (GetColumnLayoutRule(column).IsRedistributable)
                {
                    totalWidth += column.Width.DisplayValue;
                }
            }
            return totalWidth;
        }

        /// <summary>
        /// Computes the width left for redistributable columns; the columns it subtracts are chosen
        /// once, at construction.
        /// </summary>
        private class RedistributableWidthCalculator
        {
            private DataGrid dg;
            private List<DataGridColumn> autoSizedColumns;

            public RedistributableWidthCalculator(DataGrid dg)
            {
                this.dg = dg;
                autoSizedColumns = new List<DataGridColumn>();
                foreach (DataGridColumn column in dg.Columns)
                {
                    // Columns the user cannot resize, or whose rule is not redistributable, count
                    // as fixed, and their display width is subtracted on every call.
                    if (!column.CanUserResize)
                    {
                        autoSizedColumns.Add(column);
                    }
                    else if (!GetColumnLayoutRule(column).IsRedistributable)
                    {
                        autoSizedColumns.Add(column);
                    }
                }
            }

            public double GetRedistributableWidth(double clientAreaWidth)
            {
                double autoSizedWidth = 0;
                foreach (DataGridColumn column in autoSizedColumns)
                {
                    autoSizedWidth += column.Width.DisplayValue;
                }
                return clientAreaWidth - dg.RowHeaderActualWidth - autoSizedWidth;
            }
        }
    }
}
