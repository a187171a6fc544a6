/*
 * Range check on the LineWidth property: the value, unboxed as a char, must lie between 1 and 20.
 * The checker path runs the check only when the property's text is non-empty.
 */
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Common
{
    class LineWidthValidationRule : ValidationRuleBase
    {        
        public override ValidationResult Validate(object value)
        {
            // Unboxing needs a boxed char, so any other boxed type throws InvalidCastException.
            return this.CheckInRange((char)value, 1, 20);
        }

        public override ValidationResult CheckerValidate()
        {
            if (string.IsNullOrEmpty(DataElement.PropList.LineWidth.ToString()) == false)
            {
                return this.Validate(DataElement.PropList.LineWidth);
            }
            else
            {
                return new ValidationResult();
            }
        }
    }
}
