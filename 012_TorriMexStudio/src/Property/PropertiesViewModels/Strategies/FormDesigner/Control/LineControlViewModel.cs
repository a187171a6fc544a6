/*
 * View model for line controls. Style3d always counts as affecting appearance, and other
 * properties defer to ControlPropertiesViewModel.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	class LineControlViewModel : ControlPropertiesViewModel
	{
		public LineControlViewModel(IPropertyListContainer propertyListContainer) : base(propertyListContainer)
		{
		}

		public override bool AffectAppearance(PropType propType)
		{
			if (PropType.Style3d == propType)
			{
				return true;
			}

			return base.AffectAppearance(propType);
		}
	}
}
