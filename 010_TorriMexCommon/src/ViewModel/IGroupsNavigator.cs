using System.ComponentModel;

namespace TorriMex.Common.ViewModel
{
	/// <summary>
	/// Specifies an interface for moving between groups
	/// </summary>
	public interface IGroupsNavigator
	{
		/// <summary>
		/// Moves the current item to the next group. The current item is the last item of the current group
		/// After exectuion, the current item will be the last item of the group in direction Forward from the current group.
		/// </summary>
		/// <param name="itemView"></param>
		/// <returns></returns>
		bool MoveCurrentToNextGroup(ICollectionView itemView);
		/// <summary>
		/// Returns the group after the current one without moving the current item.
		/// </summary>
		object GetNextGroup(ICollectionView itemView);

		/// <summary>
		/// Moves the current item to the last item in the previous group.
		/// </summary>
		/// <param name="itemView"></param>
		/// <returns></returns>
		bool MoveCurrentToPreviousGroup(ICollectionView itemView);
		/// <summary>
		/// Returns the group before the current one without moving the current item.
		/// </summary>
		object GetPreviousGroup(ICollectionView itemView);
	}
}
