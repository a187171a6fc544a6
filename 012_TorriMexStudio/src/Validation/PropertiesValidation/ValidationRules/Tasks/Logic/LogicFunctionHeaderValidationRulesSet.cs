/*
 * Registers the rules for a logic function header. The function name is checked both by its own
 * rule and by a 30-character limit, and the break's parameter count is capped by
 * LogicFunctionParametersLengthValidationRule.
 */
using System.Linq.Expressions;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
	/// <summary>
	/// ValidationRuleSet class for validating "Logic Function Header" type data element.
	/// </summary>
	internal class LogicFunctionHeaderValidationRulesSet : LogicValidationRulesSet
	{
		public LogicFunctionHeaderValidationRulesSet(IValidatable propListContainer)
			: base(propListContainer)
		{
			this.AddValidationRule(Property.PropType.FunctionName, new LogicFunctionNameValidationRule());
			this.AddValidationRule(Property.PropType.FunctionName, new TextLengthValidationRule(30));
			this.AddValidationRule<Program.Logic.Header.LogicFunctionHeader>(x => x.Break.ParametersCount, new LogicFunctionParametersLengthValidationRule { DataElement = this.PropertyListContainer });
		}
	}

	/// <summary>
	/// Only the checker pass tests anything here: it reports an error when the header's break has
	/// more parameters than MaxParameters, while Validate always succeeds.
	/// </summary>
	internal class LogicFunctionParametersLengthValidationRule : ValidationRuleBase
	{
		public override ValidationResult CheckerValidate()
		{
			ValidationResult validationResult = new ValidationResult();

			if (((Program.Logic.Header.LogicFunctionHeader)DataElement).Break.ParametersCount > MaxParameters)
			{
				validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.ExptabErrParams);
			}
			return validationResult;
		}

		public override ValidationResult Validate(object value)
		{
			return new ValidationResult();
		}
	}
}
