/*
 * Action codes that start at 1: GoToObject is 1 and ReturnFromObject is 2.
 */
namespace TorriMex.Studio.DataElement {
	public enum DllActionType : int {
		GoToObject = 1,
		ReturnFromObject
	}
}
