/*
 * Checks a timer-event trigger: Validate always returns an empty result, while CheckerValidate
 * reports a missing trigger when TimerInterval equals TimeSpan.Zero, and any other interval
 * passes.
 */
using System;
using TorriMex.Studio.Bridge;
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicTimerEventTriggerValidationRule : LogicEventTriggerValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {

            return new ValidationResult();

        }

        public override ValidationResult CheckerValidate()
        {
            var result = new ValidationResult();

            if ((Trigger.TimerInterval == TimeSpan.Zero))
            {
                result.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrNoTrigger);
            }

            return result;
        }
    }
}
