/*
 * A single rule that can validate a supplied value, or run a check through CheckerValidate, which
 * takes no value.
 */
namespace TorriMex.Studio.Validation
{
    public interface IValidationRule
    {
        ValidationResult Validate(object value);
        ValidationResult CheckerValidate();
    }
}
