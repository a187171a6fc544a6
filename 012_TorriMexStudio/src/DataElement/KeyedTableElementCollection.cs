/*
 * Keys table elements by their Isn. The key getter, key selector and equality comparer all use
 * Isn, so two elements with the same Isn count as the same item.
 */
using System;
using System.Collections.Generic;

namespace TorriMex.Studio.DataElement
{
    /// <summary>
    /// Keyed collection of table elements. Gets a unique key from an element
    /// </summary>
    public class KeyedTableElementCollection : KeyedObservableCollectionBase<int, ITableElement>
    {
        /// <summary>
        /// Compares elements only by Isn, and hashes the same value, so equal elements always share
        /// a hash.
        /// </summary>
        private class Comparer : IEqualityComparer<ITableElement>
        {
            public bool Equals(ITableElement x, ITableElement y) => x.Isn == y.Isn;
            public int GetHashCode(ITableElement obj) => obj.Isn.GetHashCode();
        }

        public override int GetKey(ITableElement element) => element.Isn;

		protected override Func<ITableElement, int> GetkeySelector() => (elem => elem.Isn);

		protected override IEqualityComparer<ITableElement> GetComparer() => new Comparer();

		/// <summary>
		/// Raises Reset event
		/// </summary>
		public void RaiseResetEvent() => OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(
													  System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
	}
}
