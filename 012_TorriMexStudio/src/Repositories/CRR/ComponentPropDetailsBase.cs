/*
 * Abstract base for a component's property details element. Subclasses must also provide
 * conversions from and to a raw IntPtr, in addition to the struct conversions of
 * TableDataElementBase.
 */
using System;
using TorriMex.Studio.DataElement;
using static TorriMex.Studio.Bridge.StudioDllWrapper;

namespace TorriMex.Studio.Repositories.CRR
{
	public abstract class ComponentPropDetailsBase : TableDataElementBase<COMP_PROP_DETAILS>
	{
		protected abstract void ConvertFromDllElement(IntPtr Data);

		protected abstract void ConvertToDllElement(ref IntPtr Data);
	}
}
