namespace TorriMex.Common.VisualStudio.Tree
{
	/// <summary>
	///   Defines an interface which must be implemented by the user control which represents the MasterView
	/// </summary>
	public interface IProvideActiveData
	{
		/// <summary>
		///   Gets the currently active or selected data. For example if user selects a row in MasterView, the active object is the one contained in the selected row.
		/// </summary>
		/// <returns> </returns>
		object GetActiveData();
	}
}
