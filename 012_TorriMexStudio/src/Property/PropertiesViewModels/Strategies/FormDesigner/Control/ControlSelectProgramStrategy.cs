/*
 * Adapts the shared program strategy to a control's select program property. It works through the
 * property list container, swaps in the control program selector editor, and hides the property on
 * images. Changes are routed through the control view model's radio-control setter.
 */
using System.Drawing.Design;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlSelectProgramStrategy : ProgramStrategy, IPropertyReadOnly, IPropertyUIEditor,
		ISetPropertyData
	{
		public ControlSelectProgramStrategy(IPropertyListContainer container, PropType propType)
			: base(container, propType)
		{ }



		public override UITypeEditor GetEditor()
		{

			return new ControlSelectProgramUIEditor(container, PropType.SelectProgram);
			
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{

			// Subform controls stay editable even when they are non-model controls whose DataVee()
			// is DATAVEE_NUMBER_NONE_VAL.
			if (!container.PropertiesViewModel.IsModel && container.PropList.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL && !container.PropList.IsSubForm())
			{
				return true;
			}
			return false;
		}

		public override bool IsVisible(bool defaultVisibility)
		{
			if (container.PropList.ModelType.IsImage())
				return false;
			return base.IsVisible(defaultVisibility);
		}
		#region ISetPropertyData

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			(container.PropertiesViewModel as ControlPropertiesViewModel).SetRadioControlProperty(PropType.SelectProgram,
				oldValue, newValue, false);
		}

		#endregion ISetPropertyData
	}
}
