/*
 * Sets the rules for the form's width on the X axis. On FormGui0 and FormRichClient it is locked
 * for startup position 2. It reports no expression once placement DX is positive, takes its
 * display name from PropertyUtils, and is shown through FormWidthDisplayConverter.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using System.ComponentModel;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormWidthCoordinateStrategy : FormCoordinateStrategy, IPropertyReadOnly, IPropertyName, IPropertyHasExpression
	{
		public FormWidthCoordinateStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(Axis.X, pvm, list)
		{
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool isReadOnly = false;
			if (list.ModelType == ModelType.FormGui0 || list.ModelType == ModelType.FormRichClient)
			{
				// Other model types, or a model without StartupPosition, keep width editable;
				// defaultReadOnly is ignored.
				if (list.IsPropertyExistsInModel(PropType.StartupPosition) && list.StartupPosition == (WindowPosition)2)
					isReadOnly = true;
			}
			return isReadOnly;
		}

		public bool PropertyHasExpression(bool defaultHasExpression)
		{
			bool hasExpression = defaultHasExpression;
			// A null placement, or one missing from the model, keeps the caller's default.
			if (list.IsPropertyExistsInModel(PropType.Placement) && list.Placement != null && list.Placement.DX > 0)
				hasExpression = false;
			return hasExpression;
		}

		public string GetPropertyName()
		{
			return PropertyUtils.GetSpecificPropertyName(viewModel, PropType.Width);
		}
		/// <summary>
		/// Passes Axis.X directly rather than the base axis field, which is also X here.
		/// </summary>
		public override TypeConverter GetConverter()
		{
			return new FormWidthDisplayConverter(Axis.X, list);
		}
	}
}
