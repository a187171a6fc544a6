/*
 * Converts in both directions between an element and a DLL structure type that has a parameterless
 * constructor.
 */
namespace TorriMex.Studio.DataElement {
	public interface IConvertible<DLLElementType> where DLLElementType : new() {
		void ConvertToDllElement(ref DLLElementType dllElement);
		void ConvertFromDllElement(DLLElementType dllElement);
	}
}
