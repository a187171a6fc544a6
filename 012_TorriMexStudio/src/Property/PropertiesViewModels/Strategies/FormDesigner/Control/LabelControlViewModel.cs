/*
 * View model for label controls. A change to Border is reported as not affecting appearance, and
 * every other property follows ControlPropertiesViewModel's rule.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	class LabelControlViewModel : ControlPropertiesViewModel
	{
		public LabelControlViewModel(IPropertyListContainer propertyListContainer) : base(propertyListContainer)
		{
		}

		public override bool AffectAppearance(PropType propType)
		{
			if (PropType.Border == propType)
			{
				return false;
			}

			return base.AffectAppearance(propType);
		}
	}
}
