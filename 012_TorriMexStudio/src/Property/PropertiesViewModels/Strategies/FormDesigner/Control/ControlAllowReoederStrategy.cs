/*
 * Makes this property read-only for table controls that have a Style3d property set to anything
 * other than INVISIBLE_IN_WINDOWS_FORMAT; the defaultReadOnly argument is ignored.
 */
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlAllowReoederStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlAllowReoederStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}
		#region IPropertyReadOnly

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// This is the exact inverse of the style test used by the table-in-window strategy.
			if (
				(list.IsPropertyExistsInModel(PropType.Style3d)) &&
				(list.ModelType.IsTable()) &&
				(list.Style3d != com.torrimex.util.ControlStyle.INVISIBLE_IN_WINDOWS_FORMAT)
			)
				return true;

			return false;
		}

		#endregion IPropertyReadOnly
	}
}
