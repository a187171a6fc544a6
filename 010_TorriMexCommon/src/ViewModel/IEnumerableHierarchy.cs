using System.Collections;

namespace TorriMex.Common.ViewModel
{
	/// <summary>
	///   Specifies an interface for collections which can provide a hierarchy traversing enumerators
	/// </summary>
	public interface IEnumerableHierarchy : IEnumerable
	{
		/// <summary>
		///   Returns a hierarchy traversing enumerator which can be used to traverse the collections as a tree hierarchy.
		/// </summary>
		/// <returns> </returns>
		IHierarchyTraversingEnumerator GetHierarchyTraversingEnumerator();
	}
}
