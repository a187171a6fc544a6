/*
 * Hides the form's Name property from the grid, and supplies its model-specific display name
 * through PropertyUtils.GetSpecificPropertyName.
 */
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormNameStrategy : FormStrategyBase, IPropertyName, IPropertyVisible
	{
		public FormNameStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list) { }

		public string GetPropertyName()
		{
			return PropertyUtils.GetSpecificPropertyName(viewModel, PropType.Name);
		}

		public bool IsVisible(bool defaultVisibility)
		{
			return false;
		}
	}
}
