using System;
using System.Collections;
using System.Collections.Specialized;
using TorriMex.Common.Utils;

namespace TorriMex.Common.ViewModel
{
	/// <summary>
	/// Event data for CollectionChanging, carrying the affected items and the pending action.
	/// </summary>
	public class CollectionChangingEventArgs : NotifyCollectionChangingEventArgs
	{
		public CollectionChangingEventArgs(IEnumerable changingItems, NotifyCollectionChangedAction changingAction) : base(changingItems, changingAction)
		{
		}

		public CollectionChangingEventArgs(object changingItem, NotifyCollectionChangedAction changingAction) : base(changingItem, changingAction)
		{
		}
	}

	public interface INotifyCollectionChanging
	{
		/// <summary>
		/// Raised before the change is applied, unlike CollectionChanged, which is raised after it.
		/// </summary>
		event EventHandler<CollectionChangingEventArgs> CollectionChanging;
	}
}
