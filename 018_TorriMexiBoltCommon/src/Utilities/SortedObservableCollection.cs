/*
 * ObservableCollection that keeps items ordered by an optional comparer on insertion and can
 * re-sort existing items in place. It can also mute change notifications during bulk updates and
 * send one Reset afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

using TorriMex.Common.Utils;

namespace Torrimex.iBolt.Common.Utilities
{
    public class SortedObservableCollection<T> : ObservableCollection<T>
    {
        public IComparer<T> Comparer { get; set; }

        private readonly AutoResetFlag suppressChangeEvents = new AutoResetFlag();

        public SortedObservableCollection()
        {
        }

        public SortedObservableCollection(IEnumerable<T> enumerable)
            : base(enumerable)
        {
        }

        public SortedObservableCollection(IList<T> list)
            : base(list)
        {
        }

        public SortedObservableCollection(IComparer<T> comparer)
        {
            Comparer = comparer;
        }

        public void Sort()
        {
            if (Comparer != null)
            {
                // LINQ's OrderBy is stable, so equal items keep their current order; without a
                // comparer nothing happens.
                InternalSort(Items.OrderBy((t) => t, Comparer));
            }
        }

        public IDisposable SuppressChangeEvents()
        {
            var suppressionHandle = suppressChangeEvents.Set();
            // The suppression handle is released before Reset is raised; otherwise the Reset
            // itself would be dropped.
            return new DisposalActionCaller(() =>
                                                {
                                                    suppressionHandle.Dispose();
                                                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                                                });
        }

        /// <summary>
        /// With a comparer set, the requested index is ignored and the item is placed by order.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            if (Comparer == null)
            {
                base.InsertItem(index, item);
                return;
            }
            for (int i = 0; i < Count; i++)
            {
                // Inserts before the first element not less than the item: into [1,3,5], a new 3
                // goes to index 1, ahead of the existing 3.
                switch (Math.Sign(Comparer.Compare(this[i], item)))
                {
                    case 1:
                        base.InsertItem(i, item);
                        return;
                    case 0:
                        base.InsertItem(i, item);
                        return;
                    default:
                        break;
                }
            }
            // An item larger than everything, or any item in an empty list, is appended at the
            // end.
            base.InsertItem(Count, item);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Only collection events are muted; Count and indexer PropertyChanged notifications
            // still go out.
            if (!suppressChangeEvents.IsSet)
            {
                base.OnCollectionChanged(e);
            }
        }

        private void InternalSort(IEnumerable<T> sortedItems)
        {
            var sortedList = sortedItems.ToList();
            for (int i = 0; i < sortedList.Count; i++)
            {
                int oldIndex = i;
                // Positions before i are already sorted, so the wanted item is searched for from i
                // onward and moved back to i; Equals picks the first match.
                while (!EqualityComparer<T>.Default.Equals(this[oldIndex], sortedList[i]))
                {
                    oldIndex++;
                }
                Move(oldIndex, i);
            }
        }
    }
}
