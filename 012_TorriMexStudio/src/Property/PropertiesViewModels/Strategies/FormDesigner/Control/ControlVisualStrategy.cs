/*
 * Locks this property for controls that have a Style3d property and whose storage attribute is
 * BOOLEAN; defaultReadOnly is ignored.
 */
using System;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlVisualStrategy : ControlStrategyBase, IPropertyReadOnly
	{
		public ControlVisualStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}
		#region IPropertyReadOnly

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// A BOOLEAN attribute already differs from ALPHA and UNICODE, so the outcome rests on
			// the Style3d and BOOLEAN tests alone.
			if (
				(list.IsPropertyExistsInModel(PropType.Style3d)) &&
				(list.Attribute != com.torrimex.util.StorageAttributeType.ALPHA &&
				list.Attribute != com.torrimex.util.StorageAttributeType.UNICODE) &&
				(list.Attribute == com.torrimex.util.StorageAttributeType.BOOLEAN)
			)
				return true;
			
			return false;
		}

		#endregion IPropertyReadOnly
	}
}
