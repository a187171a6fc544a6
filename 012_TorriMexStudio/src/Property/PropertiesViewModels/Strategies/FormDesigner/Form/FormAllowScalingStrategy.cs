/*
 * Locks a form's allow scaling property for a main program's form and leaves it editable
 * otherwise.
 */
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Form
{
	public class FormAllowScalingStrategy : FormStrategyBase, IPropertyReadOnly
	{
		public FormAllowScalingStrategy(FormPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
			
		}

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool allowScaling = false;
			// The returned flag means read-only: a missing task or a non-main task gives false,
			// and defaultReadOnly is ignored.
			if (viewModel.Task != null && viewModel.Task.IsMainProgram)
				allowScaling = true;

			return allowScaling;
		}
	}
}
