/*
 * Adds to the general logic rules the checks on a remote call operation's result targets: numeric
 * return and reason codes, an alpha message id, the display form and the return value variable.
 */
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
	/// <summary>
	/// LogicCallRemoteValidationRuleSet class for validating "Logic Call Remote Operation" type data element.
	/// </summary>
	internal class LogicCallRemoteValidationRuleSet : LogicValidationRulesSet
	{
		public LogicCallRemoteValidationRuleSet(IValidatable propListContainer)
			: base(propListContainer)
		{
			this.AddValidationRule(Property.PropType.ReturnCode, new LogicCallOperationReturnCodeValidationRule());
			// The reason code reuses the return code rule, so it also needs a numeric variable.
			this.AddValidationRule(Property.PropType.ReasonCode, new LogicCallOperationReturnCodeValidationRule());
			this.AddValidationRule(Property.PropType.MessageId, new LogicCallOperationMessageIdValidationRule());
			this.AddValidationRule(Property.PropType.Form, new LogicCallOperationDisplayFormValidationRule());
			this.AddValidationRule(Property.PropType.ReturnValue, new LogicCallOperationReturnValueValidationRule());
		}
	}
}
