/*
 * Adds a settable displayed variable item to the variable rule, which RangeVariableValidationRule
 * consults during its extra validation.
 */
using TorriMex.Studio.Program.Variables;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;

namespace TorriMex.Studio.Validation.DataValidation.Tasks.Range
{
	public class HybridVariableValidationRuleBase : VariableValidationRule
	{
		public DisplayedVariableItem DisplayedVariableItem { get; set; }
	}
}
