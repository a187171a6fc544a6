/*
 * Walks a snapshot of foreign keys and their segments as one flat sequence in which each key is
 * followed by the segments whose HeaderIsn equals its Isn. It also answers tree queries for the
 * same data. Reset, which the constructor calls, copies both collections from the manager and
 * rewinds the two cursors. MoveNext then moves a key index and a segment index together, so it
 * relies on the segments being grouped per key and in key order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TorriMex.Common.ViewModel;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Repositories.Tables.DB.ForeignKeys
{
	internal class DbForKeyHierarchyEnumerator : IHierarchyTraversingEnumerator
	{
		private ObservableCollection<ITableElement> dbForKeys;
		private ObservableCollection<ITableElement> dbSegments;
		/// <summary>
		/// Cursors into dbForKeys and dbSegments; both start at -1 so that the first MoveNext lands
		/// on index 0.
		/// </summary>
		private int dbForKeyIndex;
		private int segmentIndex;
		private ITableElement currentElement;
		private ForeignKey currentKey;
		private DbForKeyManager dbForKeyManager;

		public DbForKeyHierarchyEnumerator(DbForKeyManager dbForKeyManager)
		{
			this.dbForKeyManager = dbForKeyManager;
			Reset();
		}

		public object RootItem
		{
			get
			{
				return null;
			}
		}

		private List<ITableElement> GetRootElements()
		{
			List<ITableElement> result = new List<ITableElement>();

			if (dbForKeys == null)
			{
				return result;
			}

			foreach (ForeignKey foreignKey in dbForKeys)
			{
				result.Add(foreignKey);
			}

			return result;
		}

		/// <summary>
		/// A null item stands for the root and yields every key, a key yields its segments, and any
		/// other item has no children.
		/// </summary>
		public IEnumerable GetChildItems(object item)
		{
			if (item == null)
			{
				return GetRootElements();
			}

			if (item is ForeignKey)
			{
				ForeignKey ForKey = (ForeignKey)item;
				return dbSegments.Where(element => element.HeaderIsn == ForKey.Isn);
			}

			return null;
		}

		public object GetParent(object item)
		{
			if (item is ForeignKey)
			{
				return null;
			}
			if (item is ITableElement)
			{
				ITableElement element = item as ITableElement;
				// First throws when no key's Isn matches the segment's HeaderIsn.
				return dbForKeys.First(ForKey => ForKey.Isn == element.HeaderIsn);
			}
			return null;
		}

		public object Current
		{
			get { return currentElement; }
		}

		public bool MoveNext()
		{
			// Once all segments are used, the remaining keys are returned one by one.
			if (segmentIndex >= dbSegments.Count)
			{
				return MoveToNextKey();
			}

			// Just after a key, the segment at the current index is read without advancing. If it
			// belongs to another header, the key had no segments and the next key is returned
			// instead.
			if (currentElement is ForeignKey)
			{
				currentElement = dbSegments[segmentIndex];
				if (currentElement.HeaderIsn != currentKey.Isn)
				{
					dbForKeyIndex++;
					currentElement = currentKey = (ForeignKey)dbForKeys[dbForKeyIndex];
					return true;
				}

				return true;
			}

			segmentIndex++;

			if (segmentIndex == dbSegments.Count)
			{
				return MoveNext();
			}

			if (currentKey != null && dbSegments[segmentIndex].HeaderIsn == currentKey.Isn)
			{
				currentElement = dbSegments[segmentIndex];
				return true;
			}

			return MoveToNextKey();
		}

		private bool MoveToNextKey()
		{
			dbForKeyIndex++;
			if (dbForKeyIndex >= dbForKeys.Count)
			{
				return false;
			}

			currentElement = currentKey = (ForeignKey)dbForKeys[dbForKeyIndex];
			return true;
		}

		public void Reset()
		{
			dbForKeys = new ObservableCollection<ITableElement>(dbForKeyManager.ForKeyCollection.Items);
			dbSegments = new ObservableCollection<ITableElement>();

			foreach (ITableElement element in dbForKeyManager.EnumerableCollection)
			{
				dbSegments.Add(element);
			}

			segmentIndex = -1;
			dbForKeyIndex = -1;
			currentKey = null;
			currentElement = null;
		}
	}
}
