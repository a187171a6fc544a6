/*
 * Checks that a numeric value lies within bounds fixed when the rule is created.
 */
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
    public class LegalRangeValidationRule : ValidationRuleBase
    {
        int minValue;
        int maxValue;

        public LegalRangeValidationRule(int minValue, int maxValue)
        {
            this.minValue = minValue;
            this.maxValue = maxValue;
        }

        public override ValidationResult Validate(object value)
        {
            ValidationResult validationResult = new ValidationResult();
            long longValue = System.Convert.ToInt64(value);
            // Both bounds are inclusive. With 1 and 999, values 0 and 1000 both fail, and the
            // error carries the two bounds.
            if (longValue < minValue || longValue > maxValue)
                validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange, minValue, maxValue));
            return validationResult;
        }

        /// <summary>
        /// The checker reports nothing, so this rule only acts when a value is entered.
        /// </summary>
        public override ValidationResult CheckerValidate()
        {
            return new ValidationResult();
        }
    }
}
