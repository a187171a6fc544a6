/*
 * Keeps a control's TabOrder within bounds 0 and 9999 through CheckInRange.
 */
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    // Scenarios	108772,108774
    internal class ControlTabOrderValidationRule : ValidationRuleBase
    {

        #region Methods

        public override ValidationResult Validate(object value)
        {
            // The (long) cast unboxes, so the value must arrive as a boxed long; a boxed int
            // throws InvalidCastException.
            return CheckInRange((long)value, 0, 9999);
        }

        public override ValidationResult CheckerValidate()
        {
            return Validate(this.DataElement.PropList.TabOrder);
        }
        #endregion
    }
}
