/*
 * Sets the rules for the form's vertical factor: it is hidden on text-based forms, locked when the
 * unit is Dialog, and shown through a converter that depends on the unit. In Twips or Characters
 * units, a change also sets the horizontal factor to the new vertical value. The form is then
 * rescaled from the old factors to the new ones.
 */
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using System.ComponentModel;
using System.Drawing.Design;
using com.torrimex.util;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormVericalFactorStrategy : FormStrategyBase, IPropertyVisible, ISetPropertyData, IPropertyDisplay, IPropertyReadOnly
	{
		public FormVericalFactorStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list, PropType.VerticalFactor) { }

		public bool IsVisible(bool defaultVisibility)
		{
			bool isVisible = defaultVisibility;
			if (list.ModelType.IsFormTextBased())
			{
				isVisible = false;
			}
			return isVisible;
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool isReadOnly = CheckReadOnly(defaultReadOnly);
			// The Dialog unit locks the factor on top of the base check. Without a Uom property in
			// the model, only the base check applies.
			if (list.IsPropertyExistsInModel(PropType.Uom) && list.Uom == WinUom.Dialog)
			{
				isReadOnly = true;
			}
			return isReadOnly;
		}
		
		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			if (ShouldCallSetData()) // This method is called twice when needed - on property grid and on context menu.
			{
				if (!viewModel.IsModel || !list.IsPropertyInherited(PropType.VerticalFactor))
				{
					long futureHorizontalFactor, oldHorizontalFactor;
					futureHorizontalFactor = oldHorizontalFactor = list.HorizontalFactor;
					long futureVerticalFactor = list.VerticalFactor;
					WinUom uom = list.Uom;
					// Example: in Twips with a horizontal factor of 100 and a new value of 500,
					// both factors become 500. In other units the horizontal factor stays at 100,
					// and the vertical one is not rewritten here.
					if (uom == WinUom.Twips || uom == WinUom.Characters)
					{
						futureVerticalFactor = futureHorizontalFactor = (long)newValue;
					}
					// Each factor is written only when it differs from what the list already
					// holds.
					if (futureHorizontalFactor != list.HorizontalFactor)
					{
						list.HorizontalFactor = futureHorizontalFactor;
					}
					if (futureVerticalFactor != list.VerticalFactor)
					{
						list.VerticalFactor = futureVerticalFactor;
					}
					// oldHorizontalFactor was captured before the sync, so the update sees any
					// horizontal change as well. The vertical pair comes from oldValue and
					// newValue, which must be boxed longs.
					FormDesignerUtils.UpdateDspUomChange(list, viewModel.Form, oldHorizontalFactor, (long)oldValue, list.Uom, list.Font,
						list.HorizontalFactor, (long)newValue, list.Uom, list.Font);
				}
			}
		}
		
		public TypeConverter GetConverter()
		{
			if (list.IsPropertyExistsInModel(PropType.Uom))
			{
				switch (list.Uom)
				{
					case WinUom.Twips:
						// Twips and Characters get a ValuesTypeConverter with fixed values. Any
						// other unit, or a model without Uom, gets the plain integer converter.
						return new ValuesTypeConverter(10, 100, 500);
					case WinUom.Characters:
						return new ValuesTypeConverter(10, 100, 72, 1440);
				}
			}
			return new DisplayConverters.Int64Converter();
		}
	}
}
