/*
 * Checks a user-event trigger: CheckerValidate reports a missing trigger when no event is
 * referenced. For an event header, it also compares the header's parameter count with the user
 * event's. Validate always returns an empty result.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicUserEventTriggerValidationRule : LogicEventTriggerValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {

            return new ValidationResult();

        }

        public override ValidationResult CheckerValidate()
        {
            var result = new ValidationResult();
            var trigger = Trigger;

            if (!trigger.EventReference.HasReferencedElement)
            {
                result.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrNoTrigger);

            }
            else
            {
                if (DataElement is Program.Logic.Header.LogicEventHeader)
                {
                    TorriMex.Studio.Program.UserEvents.UserEvent userEvent= (TorriMex.Studio.Program.UserEvents.UserEvent)trigger.EventReference.ReferencedElement;
                    // The counts must match exactly: a header with 2 parameters against an event
                    // with 3 gives the miscount warning.
                    if (((Program.Logic.Header.LogicEventHeader)(DataElement)).Break.ParametersCount != userEvent.ParameterCount)
                    {
                        result.AddError(StudioDllWrapper.MESSAGE_CODE.EvtParamWarnParamMiscount);
                    }
                }
            }
            return result;
        }
    }
}
