using System.Collections.Generic;

namespace TorriMex.Common.VisualStudio.Tree
{
	/// <summary>
	/// Defines an interface for accessing tree node data.
	/// </summary>
	public interface ITreeNodeData 
	{

		/// <summary>
		/// Gets the parent.
		/// </summary>
		ITreeNodeData Parent { get; }
		
		/// <summary>
		/// Gets all children.
		/// </summary>
		IEnumerable<ITreeNodeData> Children { get; }

		/// <summary>
		/// Gets or sets the expanded state.
		/// </summary>
		bool IsExpanded { get; set; }
	}
}
