using System;
using System.Collections;
using System.Collections.Specialized;
using TorriMex.Common.Utils;

namespace TorriMex.Common.ViewModel
{
	// CollectionChangingEventArgs: second copy of CollectionChangingEventArgs (CollectionChangingEventArgs.cs), left out.

	public interface INotifyCollectionChanging
	{
		/// <summary>
		/// Raised before the change is applied, unlike CollectionChanged, which is raised after it.
		/// </summary>
		event EventHandler<CollectionChangingEventArgs> CollectionChanging;
	}
}
