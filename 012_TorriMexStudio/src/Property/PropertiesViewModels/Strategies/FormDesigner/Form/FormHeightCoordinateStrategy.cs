/*
 * Sets the rules for the form's height on the Y axis. On FormGui0 and FormRichClient models it is
 * locked when the startup position is MAXIMIZED. It reports no expression once the placement's DY
 * is positive, and its display name comes from PropertyUtils.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormHeightCoordinateStrategy : FormCoordinateStrategy, IPropertyReadOnly, IPropertyName, IPropertyHasExpression
	{
		public FormHeightCoordinateStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(Axis.Y, pvm, list)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// defaultReadOnly is ignored, so every other model type leaves height editable.
			bool isReadOnly = false;
			if (list.ModelType == ModelType.FormGui0 || list.ModelType == ModelType.FormRichClient)
			{
				if (list.IsPropertyExistsInModel(PropType.StartupPosition) && list.StartupPosition == WindowPosition.MAXIMIZED)
					isReadOnly = true;
			}
			return isReadOnly;
		}

		public string GetPropertyName()
		{
			return PropertyUtils.GetSpecificPropertyName(viewModel, PropType.Height);
		}

		public bool PropertyHasExpression(bool defaultHasExpression)
		{
			bool hasExpression = defaultHasExpression;
			// A null placement, or one missing from the model, keeps the caller's default.
			if (list.IsPropertyExistsInModel(PropType.Placement) && list.Placement != null && list.Placement.DY > 0)
				hasExpression = false;
			return hasExpression;
		}
	}
}
