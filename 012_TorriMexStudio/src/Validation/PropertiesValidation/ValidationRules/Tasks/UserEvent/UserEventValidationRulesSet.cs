/*
 * Builds the rules for a user event: a 30-character description, a public name compared within the
 * owning task's user events, and one trigger rule chosen by the trigger type at construction time.
 * The trigger rule is not chosen again if the type later changes on this instance.
 */
using common = com.torrimex.util;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.UserEvent
{
	internal class UserEventValidationRulesSet : ValidationRulesSet
	{
		public UserEventValidationRulesSet(IValidatable propListContainer)
			: base(propListContainer, true)
		{
			this.AddValidationRule<Program.UserEvents.UserEvent>(x => x.Description, new TextLengthValidationRule(30));
			// The container must be a UserEvent, because the as casts here and below yield null
			// otherwise and dereferencing that null throws.
			this.AddValidationRule<Program.UserEvents.UserEvent>(x => x.PublicName, new PublicNameValidationRule() { DataElement = this.PropertyListContainer, DataElementCollection = (propListContainer as Program.UserEvents.UserEvent).Task.UserEvents.DataElementCollection });

			Program.UserEvents.UserEvent userEvent = propListContainer as Program.UserEvents.UserEvent;

			// Trigger types other than these four get no trigger rule.
			switch (userEvent.Trigger.TriggerType)
			{
				case common.TriggerType.EXP:
					// Each trigger rule is keyed by the path of the trigger member it validates.
					this.AddValidationRule(new DataValidation.DataValidationId("Trigger.Expression.ReferencedElementKey"), new PropertiesValidation.Tasks.Logic.LogicEventTriggerExpressionValidationRule { DataElement = this.PropertyListContainer });
					break;
				case common.TriggerType.SYS:
					this.AddValidationRule(new DataValidation.DataValidationId("Trigger.SystemKeyCombination"), new ValidationRules.Tasks.Logic.LogicSystemEventTriggerValidationRule { DataElement = this.PropertyListContainer });
					break;
				case common.TriggerType.INTERNAL:
					this.AddValidationRule(new DataValidation.DataValidationId("Trigger.InternalEventCode"), new ValidationRules.Tasks.Logic.LogicInternalEventTriggerValidationRule { DataElement = this.PropertyListContainer });
					break;
				case common.TriggerType.TIMER:
					this.AddValidationRule(new DataValidation.DataValidationId("Trigger.TimerInterval"), new ValidationRules.Tasks.Logic.LogicTimerEventTriggerValidationRule { DataElement = this.PropertyListContainer });
					break;
			}
		}
	}
}
