using System.ComponentModel;

namespace TorriMex.Common.ViewModel
{
	/// <summary>
	///   Defines an interface for DataGridItemView & related classes item decorators.
	/// </summary>
	public interface IDataGridItemView : INotifyPropertyChanged
	{
		/// <summary>
		/// Nesting level of the item within the hierarchy. Views can use it to indent or group
		/// items by level, together with IsHeader and IsExpanded.
		/// </summary>
		int Depth { get; }

		/// <summary>
		///   Gets the data obejct being wrapped.
		/// </summary>
		object Data { get; }

		/// <summary>
		///   Gets a value indicating whether or not this item is a header.
		/// </summary>
		bool IsHeader { get; }

		/// <summary>
		///   Gets a value indicating whether or not this item is exposed for read-only manipulation.
		///   Read-only in this context means the control responsible for exposing properties of
		///   the item will override it's IsEnabled property for this item
		/// </summary>
		bool IsReadOnly { get; }

		/// <summary>
		/// Gets/sets the IsInEditMode flag.
		/// </summary>
		bool IsInEditMode { get; set; }

		/// <summary>
		///   Gets/sets the IsItemSelected flag. Usefull in scenarios where you need to trigger some additional action when an
		///   item loses or gains selection.
		/// </summary>
		bool IsItemSelected { get; set; }

		/// <summary>
		///   Gets/sets the IsIncludedInSelectedItems flag. Useful in scenarios where multi-selection is supported, so that
		///   you will know eaxctly which objects are part of the multi-selection. For example, your ViewModel may need to
		///   know the selection status of a certain item in a multi-selected collection.
		/// </summary>
		bool IsIncludedInSelectedItems { get; set; }

		/// <summary>
		///   Gets/Sets the expanded state of the item.
		/// </summary>
		bool IsExpanded { get; set; }
	}
}
