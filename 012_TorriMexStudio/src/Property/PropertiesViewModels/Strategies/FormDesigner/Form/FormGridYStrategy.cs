/*
 * Sets the rules for the vertical grid property: it is hidden on text-based forms and uses the
 * base read-only check. After a change it calls UpdateDspUomChange to refresh the form's
 * display-unit state.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using TorriMex.Studio.FormDesignerControls;
using System.Drawing;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormGridYStrategy : FormCoordinateStrategy, IPropertyVisible, ISetPropertyData, IPropertyReadOnly
	{
		public FormGridYStrategy(FormPropertiesViewModel pvm, MagicPropListBase list)
			: base(Axis.Y, pvm, list, PropType.GridY)
		{
		}

		public bool IsVisible(bool defaultVisibility)
		{
			// Starts from the caller's default, so forms that are not text-based keep whatever
			// visibility was decided upstream.
			bool isVisible = defaultVisibility;
			if (list.ModelType.IsFormTextBased())
			{
				isVisible = false;
			}
			return isVisible;
		}

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			// On a model form the update is skipped while GridY is still inherited.
			if (!viewModel.IsModel || !list.IsPropertyInherited(PropType.GridY))
			{
				if (ShouldCallSetData()) // This method is called twice when needed - on property grid and on context menu.
				{
					// Old and new arguments are identical factor, unit and font values read from
					// the list at call time. GridY itself is not among them.
					FormDesignerUtils.UpdateDspUomChange(list, viewModel.Form, list.HorizontalFactor, list.VerticalFactor, list.Uom, list.Font,
						list.HorizontalFactor, list.VerticalFactor, list.Uom, list.Font);
				}
			}
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			return CheckReadOnly(defaultReadOnly);
		}
	}
}
