/*
 * Rejects a choice-columns property value whose character code is zero, and validates the task
 * element's stored value the same way.
 */
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    class ControlChoiceColumnsValidationRule : ValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {
            ValidationResult valRes = new ValidationResult();
            // The boxed value is cast straight to char, so it must already be a char; a zero code
            // reports an out-of-range error with the limits 1 and 255.
            if ((char)value == '\0') // 0 is not a legal value
            {
                valRes.AddError(StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange, 1, 255);
            }
            return valRes;
        }

        public override ValidationResult CheckerValidate()
        {
            return Validate(DataElement.PropList.ChoiceColumns);
        }

    }
}
