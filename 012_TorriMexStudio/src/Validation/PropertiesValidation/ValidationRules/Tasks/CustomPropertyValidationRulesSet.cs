/*
 * Binds the expression-reference validation rule to a custom property element, so its referenced
 * expression key is checked against this same container.
 */
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks
{
	internal class CustomPropertyValidationRulesSet : ValidationRulesSet
	{
		public CustomPropertyValidationRulesSet(IValidatable propListContainer)
		: base(propListContainer, true)
		{
			this.AddValidationRule(new DataValidation.DataValidationId("Expression.ReferencedElementKey"), new ExpressionAttributeValidationRule() { DataElement = this.PropertyListContainer });
		}
	}
}
