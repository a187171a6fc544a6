/*
 * Rejects names that contain whitespace or any character from a fixed punctuation set, using the
 * regular-expression rule for the check.
 */
using TorriMex.Common.Controls.DataGrid.DataGridValidation;

namespace Torrimex.iBolt.Common.ValidationRules
{
  public class NameValidationRule : RegularExpressionValidationRule
  {
    #region Constants

    /// <summary>
    /// This is a single character class, so one match anywhere fails the name. The '|' separators
    /// sit inside the class, so '|' itself is rejected too: "my-name" fails and "my_name" passes.
    /// </summary>
    public const string NameValidationPattern = @"[\s|\#|\-|\&|\\|\/|\<|\>|\{|\}|\[|\]|\(|\)|\,|\;|""|\%]";

    #endregion

    #region ValidationRule Implementation
    public NameValidationRule()
    {

    }
    public NameValidationRule(string ErrorID)
      : base(ErrorID, NameValidationPattern)
    {
    }

    public override ValidationResultPresenter Validate(object newValue, string path, object wholeItem)
    {
      return base.Validate(newValue, path, wholeItem);
    }

    #endregion
  }
}
