namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks
{
	/// <summary>
	/// ValidationRuleSet class for validating "Argument" type data element.
	/// </summary>
	internal class ArgumentValidationRulesSet : ValidationRulesSet
	{
		public ArgumentValidationRulesSet(IValidatable propListContainer)
		: base(propListContainer, true)
		{
			// Only the argument's expression reference is checked, through the same rule used for
			// custom properties.
			this.AddValidationRule(new DataValidation.DataValidationId("Expression.ReferencedElementKey"), new ExpressionAttributeValidationRule() { DataElement = this.PropertyListContainer });
		}
	}
}
