/*
 * Governs the form's font property: its editor, its model-specific display name, an integer
 * display converter and the base read-only check. After a font change it rescales the form through
 * FormDesignerUtils.UpdateDspUomChange. Only the font argument differs between the old and new
 * argument sets, while factors and unit are read from the list at call time.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using System.ComponentModel;
using System.Drawing.Design;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	class FormFontStrategy : FormStrategyBase, ISetPropertyData, IPropertyUIEditor, IPropertyName, IPropertyDisplay, IPropertyReadOnly
	{
		/// <summary>
		/// Kept only to build the FontSelectionUIEditor returned by GetEditor.
		/// </summary>
		private IPropertyListContainer container;

		public FormFontStrategy(IPropertyListContainer container, FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list, PropType.Font)
		{
			this.container = container;
		}

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			// On a model form the change is skipped while the font is still inherited.
			if (!viewModel.IsModel || !list.IsPropertyInherited(PropType.Font))
			{
				if (ShouldCallSetData()) // This method is called twice when needed - on property grid and on context menu.
				{
					// oldValue and newValue must be boxed longs, since any other type makes the
					// cast throw InvalidCastException.
					FormDesignerUtils.UpdateDspUomChange(list, viewModel.Form, list.HorizontalFactor, list.VerticalFactor, list.Uom, (long)oldValue, list.HorizontalFactor, list.VerticalFactor, list.Uom, (long)newValue);
				}
			}
		}

		public UITypeEditor GetEditor()
		{
			return new FontSelectionUIEditor(container, PropType.Font);
		}

		public string GetPropertyName()
		{
			return PropertyUtils.GetSpecificPropertyName(viewModel, PropType.Font);
		}

		public TypeConverter GetConverter()
		{
			return new DisplayConverters.Int64Converter();
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			return CheckReadOnly(defaultReadOnly);
		}
	}
}
