/*
 * Locks this property for tables whose Style3d exists and equals INVISIBLE_IN_WINDOWS_FORMAT, the
 * same test the table-in-window strategy uses; defaultReadOnly is ignored.
 */
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlShowLastDividerStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlShowLastDividerStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		#region IPropertyReadOnly

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// && short-circuits, so Style3d is read only when the model has that property.
			if (
				(list.IsPropertyExistsInModel(PropType.Style3d)) &&
				(list.ModelType.IsTable()) &&
				(list.Style3d == com.torrimex.util.ControlStyle.INVISIBLE_IN_WINDOWS_FORMAT)
			)
				return true;
			
			return false;
		}

		#endregion IPropertyReadOnly
	}
}
