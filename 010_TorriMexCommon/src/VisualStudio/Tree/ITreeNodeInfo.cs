namespace TorriMex.Common.VisualStudio.Tree
{
	/// <summary>
	///   Implemented by tree data to allow access to tree node specific information
	/// </summary>
	public interface ITreeNodeInfo
	{
		/// <summary>
		///   Gets Hashcode of element to attach to
		/// </summary>
		/// <value> The hashcode. </value>
		int AttachElementHashCode { get; }
	}
}
