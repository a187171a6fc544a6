/*
 * Checks a system-event trigger: Validate always returns an empty result, while CheckerValidate
 * reports a missing trigger when the key combination is Keys.None.
 */
using TorriMex.Studio.Bridge;
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
class LogicSystemEventTriggerValidationRule : LogicEventTriggerValidationRuleBase
{
    public override ValidationResult Validate(object value)
    {
        return new ValidationResult();
    }

    public override ValidationResult CheckerValidate()
    {
        var result = new ValidationResult();
        if (Trigger.SystemKeyCombination == System.Windows.Forms.Keys.None)
           {
               result.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrNoTrigger);
           }
        return result;
    }
}
}
