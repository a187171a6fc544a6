/*
 * Sets the rules for the form's horizontal factor: it is hidden on text-based forms, editable only
 * while the unit is Logical, and shown through an integer converter. After a change the form is
 * rescaled from the old factor to the new one.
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
	public class FormHorizontalFactorStrategy : FormStrategyBase, IPropertyVisible, IPropertyReadOnly, ISetPropertyData, IPropertyDisplay
	{
		public FormHorizontalFactorStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list, PropType.HorizontalFactor) { }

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
			// Any unit other than Logical locks the factor on top of the base check. Without a Uom
			// property in the model, only the base check applies.
			if (list.IsPropertyExistsInModel(PropType.Uom) && list.Uom != WinUom.Logical)
			{
				isReadOnly = true;
			}
			return isReadOnly;
		}
		
		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			if (!viewModel.IsModel || !list.IsPropertyInherited(PropType.HorizontalFactor))
			{
				if (ShouldCallSetData()) // This method is called twice when needed - on property grid and on context menu.
				{
					// Only the horizontal factor differs between the old and new argument sets.
					// oldValue and newValue must be boxed longs.
					FormDesignerUtils.UpdateDspUomChange(list, viewModel.Form, (long)oldValue, list.VerticalFactor, list.Uom, list.Font, 
						(long)newValue, list.VerticalFactor, list.Uom, list.Font);
				}
			}
		}
		
		public TypeConverter GetConverter()
		{
			return new DisplayConverters.Int64Converter();
		}
	}
}
