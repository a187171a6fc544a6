/*
 * Registers the event parameter rules: the model goes through EventParameterModeValidationRule,
 * the name is limited to 30 characters, and the picture goes through the variable picture rule.
 */
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.UserEvent
{
	internal class EventParameterValidationRulesSet : ValidationRulesSet
	{
		public EventParameterValidationRulesSet(IValidatable propListContainer)
			: base(propListContainer, true)
		{
			this.AddValidationRule<Program.UserEvents.EventParameter>(x => x.Model, new EventParameterModeValidationRule() { DataElement = this.PropertyListContainer });
			this.AddValidationRule<Program.UserEvents.EventParameter>(x => x.Name, new TextLengthValidationRule(30) { DataElement = this.PropertyListContainer });
			this.AddValidationRule<Program.UserEvents.EventParameter>(x => x.Picture, new Field.VariablePictureValidationRule());
		}
	}
}
