/*
 * Lets this property be edited only on browser or radio controls, and shows its value through a
 * string-to-character converter bound to the control's property list.
 */
using System.ComponentModel;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlChoiceColumnsStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyDisplay
	{
		public ControlChoiceColumnsStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}
		#region IPropertyReadOnly

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// defaultReadOnly is ignored, and every other model type is locked.
			if (!list.ModelType.IsBrowserCtrl() && !list.ModelType.IsRadio())
			{
				return true;
			}
			return false;
		}
		public TypeConverter GetConverter()
		{
			return new StringToCharacterConverter(list);
		}
		#endregion IPropertyReadOnly
	}
}
