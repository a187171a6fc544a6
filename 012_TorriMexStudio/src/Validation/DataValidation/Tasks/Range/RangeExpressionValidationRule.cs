/*
 * Checks a range's expression: a range that names a variable but has no expression gets one error,
 * and otherwise the inherited expression rule decides.
 */
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;
using TorriMex.Studio.Program.Ranges;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Validation.DataValidation.Tasks.Range
{
	class RangeExpressionValidationRule : VariableExpressionValidationRule
	{
		public override ValidationResult CheckerValidate()
		{
			var validationResult = new ValidationResult();
			if (!((Studio.Program.Ranges.Range)DataElement).Variable.IsKeyEmpty && ((Studio.Program.Ranges.Range)DataElement).Expression.IsKeyEmpty)
			{
				// Passing null as the params argument leaves Params null, so the message is shown
				// without formatting.
				validationResult.AddError(new ValidationError(StudioDllWrapper.MESSAGE_CODE.StyletabErrNoExp, null));
			}
			else
			{
				validationResult.Combine(base.CheckerValidate());
			}

			return validationResult;
		}
	}
}
