/*
 * Callback receiving an object, a property name and its new value.
 */
using System;

namespace TorriMex.Studio.DataElement
{
	public delegate void PropertyChangeCallback(Object obj, String propertyName, Object newVal);
}
