/*
 * Sets the rules for the form's unit of measure: it is hidden on text-based forms, uses the base
 * read-only check, and offers only the units ChoiceFactory lists. After a change the form is
 * rescaled from the old unit to the new one, with factors and font read unchanged from the list.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using System.Drawing.Design;
using com.torrimex.util;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormUOMStrategy : FormStrategyBase, IPropertyVisible, ISetPropertyData, IPropertyEnumSubset, IPropertyReadOnly
	{
		public FormUOMStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list, PropType.Uom) { }

		public bool IsVisible(bool defaultVisibility)
		{
			bool isVisible = defaultVisibility;
			if (list.ModelType.IsFormTextBased())
			{
				isVisible = false;
			}
			return isVisible;
		}

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			// On a model form the rescale is skipped while Uom is still inherited.
			if (!viewModel.IsModel || !list.IsPropertyInherited(PropType.Uom))
			{
				if (ShouldCallSetData()) // This method is called twice when needed - on property grid and on context menu.
				{
					// oldValue and newValue must be boxed WinUom values, and only the unit differs
					// between the two argument sets.
					FormDesignerUtils.UpdateDspUomChange(list, viewModel.Form, list.HorizontalFactor, list.VerticalFactor, (WinUom)oldValue, list.Font, 
						list.HorizontalFactor, list.VerticalFactor, (WinUom)newValue, list.Font);
				}
			}
		}


		public bool IsReadOnly(bool defaultReadOnly)
		{
			return CheckReadOnly(defaultReadOnly);
		}

		/// <summary>
		/// Every unit of measure that has a localized description is offered.
		/// </summary>
		public System.Collections.IList GetEnumSubset()
		{
			// Projects each choice option's Val into a new list, keeping ChoiceFactory's order.
			return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(ChoiceFactory.GetChoiceOptions(typeof(WinUom)), n => n.Val));
		}
	}
}
