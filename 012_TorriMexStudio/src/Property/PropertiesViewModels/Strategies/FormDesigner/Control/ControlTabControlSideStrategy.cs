/*
 * Lets this property be edited only on tab controls; every other model type gets it read-only,
 * whatever defaultReadOnly says.
 */
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlTabControlSideStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlTabControlSideStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		#region IPropertyReadOnly

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool readOnly = false;
			if (!(list.ModelType.IsTab()))
			{
				readOnly = true;
			}
			return readOnly;
		}

		#endregion IPropertyReadOnly
	}
}
