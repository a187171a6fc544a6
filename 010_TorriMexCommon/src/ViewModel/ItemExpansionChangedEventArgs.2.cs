using System;
using System.Windows.Controls;

namespace TorriMex.Common.ViewModel
{
	/// <summary>
	/// Event arguments for item events related to the item expansion.
	/// </summary>
	public class ItemExpansionChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets/sets the event is item expanded.
		/// </summary>
		public bool IsExpanding;

		/// <summary>
		/// Gets/sets the item which is affected by the operation.
		/// </summary>
		public object Item;
	}
}
