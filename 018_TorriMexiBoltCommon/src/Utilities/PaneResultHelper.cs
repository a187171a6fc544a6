/*
 * Shared helper for result panes that formats a name with a count and applies a stable sort to a
 * DataGrid's items. A column click goes through the column overload, which flips the direction and
 * passes the column's sort path on. The property overload checks the property, records each item's
 * current position, and installs a ResultStableComparer as the view's custom sort, so equal values
 * keep their existing order.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Torrimex.iBolt.Common.Logger;
#endregion

namespace Torrimex.iBolt.Common.Utilities
{
    public class PaneResultHelper
    {
        private static PaneResultHelper instance;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static PaneResultHelper Instance
        {
            get
            {
                // Created on first access and reused afterwards; the constructor is private, so
                // this is the only instance.
                if (instance == null)
                    instance = new PaneResultHelper();
                return instance;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PaneResultHelper"/> class.
        /// </summary>
        private PaneResultHelper()
        {
        }

        /// <summary>
        /// Gets the name plus amount.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="amount">The amount.</param>
        /// <param name="addAmountforOne">if set to <c>true</c> [add amountfor one].</param>
        /// <returns></returns>
        public string GetNamePlusAmount(string name, int amount, bool addAmountforOne)
        {
            string strResult = string.Empty;
            // "Items" with 3 gives "Items (3)"; with 1 the count is added only when
            // addAmountforOne is true; 0 or less gives the bare name.
            if (amount > 1 || (addAmountforOne && amount == 1))
            {
                strResult = string.Format("{0} ({1})", name, amount);
            }
            else
            {
                strResult = name;
            }
            return strResult;
        }

        /// <summary>
        /// Sorts the results.
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="selectedColumn"></param>
        /// <param name="dgResults"></param>
        /// <param name="stringComparer"></param>
        public void SortResults<TResult>(DataGridColumn selectedColumn, DataGrid dgResults, IComparer<String> stringComparer = null)
        {
            if (selectedColumn == null)
            {
                // Log problem.
                iBLog.AddToLogger(LogLevels.Error, "Problem sorting Find reference results", null);
                return;
            }
            // Anything but Ascending, including no direction yet, becomes Ascending, so the first
            // click sorts ascending and later clicks alternate.
            selectedColumn.SortDirection = selectedColumn.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            SortResults<TResult>(selectedColumn.SortMemberPath, selectedColumn.SortDirection, dgResults, stringComparer);
        }

        /// <summary>
        /// Sorts the results.
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="propertyName"></param>
        /// <param name="propDirection"></param>
        /// <param name="dgResults"></param>
        /// <param name="stringComparer"></param>
        public void SortResults<TResult>(string propertyName, ListSortDirection? propDirection, DataGrid dgResults, IComparer<String> stringComparer = null)
        {
            // Unknown properties, or ones not typed string, int, bool or enum, are logged and
            // leave the order unchanged.
            if (!ResultStableComparer<TResult>.Validate(propertyName))
            {
                // Log problem.
                iBLog.AddToLogger(LogLevels.Error, "Problem sorting Find reference results", null);
                return;
            }
            // The cast throws if the grid's default view is not a ListCollectionView.
            var collection = (ListCollectionView)CollectionViewSource.GetDefaultView(dgResults.ItemsSource);

            var numOfResults = collection.OfType<TResult>().Count();
            // Counts only TResult items; with zero or one item nothing is sorted.
            if (numOfResults <= 1)
                return;
            // Maps each item to its current position for tie-breaking; Add throws if two items are
            // equal under the dictionary's equality.
            var idxDict = new Dictionary<TResult, int>();
            // Generate index's dictionary.
            for (var i = 0; i < numOfResults; i++)
            {
                idxDict.Add(collection.OfType<TResult>().ElementAt(i), i);
            }
            var comparer = new ResultStableComparer<TResult>(propertyName, propDirection, idxDict, stringComparer);
            // Pending add or edit transactions are committed first because a ListCollectionView
            // throws when its sort changes during one.
            if (collection.IsAddingNew)
            {
                collection.CommitNew();
            }
            if (collection.IsEditingItem)
            {
                collection.CommitEdit();
            } collection.CustomSort = comparer;
        }

    }
}
