/*
 * Base for event trigger rules. It resolves the trigger from a raise-event operation, a logic
 * event header or a user event, and its Validate returns an empty result unless a subclass
 * overrides it.
 */
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
	internal abstract class LogicEventTriggerValidationRuleBase : ValidationRuleBase
	{
		public override ValidationResult Validate(object value)
		{
			return new ValidationResult();
		}

		protected Utils.TriggerClass Trigger
		{
			get
			{
				if (this.DataElement is Program.Logic.Operation.LogicRaiseEventOperation)
				{
					return ((Program.Logic.Operation.LogicRaiseEventOperation)this.DataElement).RaiseEvent.Trigger;
				}
				else if (this.DataElement is Program.Logic.Header.LogicEventHeader)
				{
					return ((Program.Logic.Header.LogicEventHeader)this.DataElement).Trigger;
				}
				else if (this.DataElement is Program.UserEvents.UserEvent)
				{
					return ((Program.UserEvents.UserEvent)this.DataElement).Trigger;
				}
				// Any other element yields null, so subclasses that read Trigger fail on it.
				return null;
			}
		}
	}
}
