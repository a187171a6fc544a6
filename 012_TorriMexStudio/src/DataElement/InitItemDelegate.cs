/*
 * Callback signature receiving the current item, typed as Object.
 */
using System;

namespace TorriMex.Studio.DataElement
{
	public delegate void InitItemDelegate(Object currentItem);
}
