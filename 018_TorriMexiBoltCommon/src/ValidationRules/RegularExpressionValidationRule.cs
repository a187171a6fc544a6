/*
 * Rejects a string value when PatternString matches anywhere in it, returning ErrorID with
 * RejectChange. Non-matching strings and non-string values go on to the base rule, which accepts
 * them.
 */
using System.Text.RegularExpressions;
using TorriMex.Common.Controls.DataGrid.DataGridValidation;

namespace Torrimex.iBolt.Common.ValidationRules
{
  public class RegularExpressionValidationRule : BaseValidationRule
  {
    #region Public Properties

    public string PatternString { get; set; }

    #endregion

    #region Constructors
    public RegularExpressionValidationRule()
    {

    }

    public RegularExpressionValidationRule(string ErrorID, string PatternString)
      : base(ErrorID)
    {
      this.PatternString = PatternString;
    }
    #endregion

    #region ValidationRule Implementation

    public override ValidationResultPresenter Validate(object newValue, string path, object wholeItem)
    {
      // Check if it is a string.
      string str = newValue as string;
      // The regex is rebuilt from the current PatternString on every call, so a change to the
      // property takes effect at the next validation.
      Regex PatternRegex = new Regex(PatternString);
      // IsMatch searches within the string rather than requiring a full match, so the pattern
      // lists forbidden content: any match means the value is invalid.
      if (str != null && PatternRegex.IsMatch(str))
      {
        return ValidationResultPresenter.Error(ErrorID, ValidationActions.RejectChange);
      }

      // Continue with the normal flow.
      return base.Validate(newValue, path, wholeItem);
    }

    #endregion
  }
}
