/*
 * Limits an IO form's report number to the range 1 to 255 through the legal-range base rule.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.IOForms
{
  internal class IOFormsReportNumberValidationRule : LegalRangeValidationRule
  {
    /// <summary>
    /// The limits are passed to the base constructor.
    /// </summary>
    private static int MIN_REPORT_NUMBER = 1;

    private static int MAX_REPORT_NUMBER = 255;

    public IOFormsReportNumberValidationRule()
      : base(MIN_REPORT_NUMBER, MAX_REPORT_NUMBER)
    {
    }
  }
}
