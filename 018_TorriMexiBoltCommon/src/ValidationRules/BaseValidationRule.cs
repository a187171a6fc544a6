/*
 * Root of the data grid validation rules. It stores the error ID reported on failure and accepts
 * every value by default, so subclasses run their own check first and then fall back to this one.
 */
using System.Windows.Controls;
using TorriMex.Common.Controls.DataGrid.DataGridValidation;

namespace Torrimex.iBolt.Common.ValidationRules
{
  public class BaseValidationRule : IExtendedValidationRule
  {
    #region Public Properties

    public string ErrorID { get; set; }

    #endregion

    #region Constructors

    public BaseValidationRule()
    {

    }

    public BaseValidationRule(string ErrorID)
    {
      this.ErrorID = ErrorID;
    }

    #endregion

    #region IExtendedValidationRule Members

    /// <summary>
    /// Returning Valid here ends the chain when a subclass's check passes.
    /// </summary>
    public virtual ValidationResultPresenter Validate(object newValue, string path, object wholeItem)
    {
      return ValidationResultPresenter.Valid;
    }

    #endregion
  }
}
