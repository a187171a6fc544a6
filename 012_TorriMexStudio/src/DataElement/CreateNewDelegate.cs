/*
 * Builds a TResult from a pointer to marshalled data and a data manager object.
 */
using System;

namespace TorriMex.Studio.DataElement {
	public delegate TResult CreateNewDelegate<TResult>(IntPtr marshalledData, Object DataManager);
}
