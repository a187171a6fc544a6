/*
 * Maps a path, invoked property and new value to a string.
 */
using System;
namespace TorriMex.Studio.DataElement
{
	public delegate String TranslatePathDelegate(String path, String invokedProperty, Object newValue);
}
