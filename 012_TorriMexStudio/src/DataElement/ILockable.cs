/*
 * Internal contract with paired Lock and Unlock operations on an object.
 */
namespace TorriMex.Studio.DataElement {
	internal interface ILockable {
		void Lock();
		void Unlock();
	}
}
