/*
 * Internal read-write flag that says whether a value should be changed.
 */
namespace TorriMex.Studio.DataElement {
	internal interface IChangeValue {
		bool ShouldChangeValue { get;  set;} 
	}
}
