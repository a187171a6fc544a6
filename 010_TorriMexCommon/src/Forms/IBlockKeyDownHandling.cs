namespace TorriMex.Common.Forms
{
	/// <summary>
	/// Specifies an interface for types which want to handle key down events themselves 
	/// without interferring with the global key down handling of the commands.
	/// </summary>
	public interface IBlockKeyDownHandling
	{
		/// <summary>
		/// Gets a value which defines wether the global key down handling should be blocked. When this is true,
		/// the object returning the value handles the events themselves.
		/// </summary>
		bool BlockKeyDownHandling { get; }
	}
}
