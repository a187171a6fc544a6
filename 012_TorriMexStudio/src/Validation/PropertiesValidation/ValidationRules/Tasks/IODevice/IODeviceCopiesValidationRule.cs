/*
 * Limits an I/O device's copies count to the range 1 to 9999 through the legal-range base rule.
 */
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.IODevice
{
    class IODeviceCopiesValidationRule : LegalRangeValidationRule
    {
        private const int MIN_COPIES = 1;
        private const int MAX_COPIES = 9999;

        public IODeviceCopiesValidationRule()
            : base(MIN_COPIES, MAX_COPIES)
        {
        }
    }
}
