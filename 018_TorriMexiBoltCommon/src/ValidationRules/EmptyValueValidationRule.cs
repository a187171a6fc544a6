/*
 * Rejects a change whose new value is not a non-blank string, reporting the configured ErrorID;
 * any other value is passed on to the base rule.
 */
using TorriMex.Common.Controls.DataGrid.DataGridValidation;

namespace Torrimex.iBolt.Common.ValidationRules
{
  public class EmptyValueValidationRule : BaseValidationRule
  {
    #region Constructors
    
    public EmptyValueValidationRule()
    {
      
    }
    
    public EmptyValueValidationRule(string ErrorID)
      : base(ErrorID)
    {

    }

    #endregion

    #region BaseValidationRule Implementation

    public override ValidationResultPresenter Validate(object newValue, string path, object wholeItem)
    {
      // Check if it is a string.
      string str = newValue as string;
      // A null or non-string value leaves str null and is rejected too. For example, "  " fails
      // because it is whitespace only, while " a" passes.
      if (string.IsNullOrEmpty(str) || string.IsNullOrWhiteSpace(str))
      {
        return ValidationResultPresenter.Error(ErrorID, ValidationActions.RejectChange);
      }

      // Continue with the normal flow.
      return base.Validate(newValue, path, wholeItem);
    }
  }

    #endregion
  }
