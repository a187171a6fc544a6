namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
	/// <summary>
	/// ValidationRuleSet class for validating "Logic Control Header" type data element.
	/// </summary>
	internal class LogicControlHeaderPropertiesValidationRulesSet : LogicValidationRulesSet
	{
		public LogicControlHeaderPropertiesValidationRulesSet(IValidatable propListContainer)
			: base(propListContainer)
		{
			this.AddValidationRule(Property.PropType.ControlName, new TextLengthValidationRule(30));
			// Control names are checked for length first, then against sub form control names.
			this.AddValidationRule(Property.PropType.ControlName, new LogicControlNameValidationRule());
		}
	}
}
