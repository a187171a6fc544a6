namespace TorriMex.Common.Utils.Trees
{
	/// <summary>
	/// Represents actions which can be performed by the tree traversed, at any given point during a traversal.
	/// </summary>
	public enum TraversalAction
	{
		/// <summary>
		/// Tells the traverser to skip the current index processing
		/// </summary>
		None,
		
		/// <summary>
		/// Tells the traverser to visit the current node
		/// </summary>
		VisitNode,

		/// <summary>
		/// Tells the traversal strategy to move on to the next child
		/// </summary>
		MoveToNextChild,

		/// <summary>
		/// Tells the traversal strategy to move back to it's parent node
		/// Usually returned by a strategy when it knows it has reached the end on a given branch.
		/// </summary>
		MoveToParent,
	}
}
