/*
 * Sets the rules for the form's left coordinate on the X axis. On FormGui0 and FormRichClient it
 * is editable only with a CUSTOM startup position. It reports no expression once placement X is
 * positive.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormLeftCoordinateStrategy : FormCoordinateStrategy, IPropertyHasExpression, IPropertyReadOnly
	{
		public FormLeftCoordinateStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(Axis.X, pvm, list)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool isReadOnly = false;
			if (list.ModelType == ModelType.FormGui0 || list.ModelType == ModelType.FormRichClient)
			{
				// Every startup position other than CUSTOM locks it. A model without
				// StartupPosition, or any other model type, leaves it editable.
				if (list.IsPropertyExistsInModel(PropType.StartupPosition) && list.StartupPosition != WindowPosition.CUSTOM)
					isReadOnly = true;
			}
			return isReadOnly;
		}

		public bool PropertyHasExpression(bool defaultHasExpression)
		{
			bool hasExpression = defaultHasExpression;
			if (list.IsPropertyExistsInModel(PropType.Placement) && list.Placement != null && list.Placement.X > 0)
				hasExpression = false;
			return hasExpression;
		}
	}
}
