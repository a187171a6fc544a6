/*
 * Wraps the bridge's COMPONENT_ITEM record and copies its ComponentGlobalIsn to and from the
 * managed property during conversion.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Project
{
	public class ComponentItem : DataElementBase<StudioDllWrapper.COMPONENT_ITEM>
	{
		#region Properties

		public int ComponentGlobalIsn { get; set; }

		#endregion

		#region SubObject conversion methods

		protected override void ConvertFromDllElement(StudioDllWrapper.COMPONENT_ITEM dllElement)
		{
			ComponentGlobalIsn = dllElement.ComponentGlobalIsn;
		}

		protected override void ConvertToDllElement(StudioDllWrapper.COMPONENT_ITEM dllElement)
		{
			dllElement.ComponentGlobalIsn = ComponentGlobalIsn;
		}

		#endregion
	}
}
