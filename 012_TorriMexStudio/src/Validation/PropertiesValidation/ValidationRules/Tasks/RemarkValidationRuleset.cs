/*
 * Limits a remark's text to 128 characters through the shared text-length rule.
 */
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks
{
    internal class RemarkValidationRuleset : ValidationRulesSet
	{
		public RemarkValidationRuleset(IValidatable propListContainer)
			: base(propListContainer, true)
		{
			this.AddValidationRule(Property.PropType.Text, new TextLengthValidationRule(128));
		}
	}
}
