/*
 * Handler signature taking a sender and PropertyValueEventArgs.
 */
using System;

namespace TorriMex.Studio.DataElement
{
	using TorriMex.Studio.Utils;

	public delegate void PropertyValueChangedEventHandler(Object sender, PropertyValueEventArgs e);
}
