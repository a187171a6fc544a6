/*
 * Supplies the display converter for the variable-name property. Each GetConverter call builds a
 * new VariableNameDisplayConverter from the shared list and the view model's current Task.
 */
using System.ComponentModel;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlVariableNameStrategy : ControlStrategyBase, IPropertyDisplay
	{
		/// <summary>
		/// Reads through to the view model on every access, so each new converter sees the Task the
		/// view model holds at that moment.
		/// </summary>
		Task Task { get { return viewModel.Task; } }

		public ControlVariableNameStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
		{
		}

		public TypeConverter GetConverter()
		{
			return new VariableNameDisplayConverter(list, Task);
		}

	}
}
