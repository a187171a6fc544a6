/*
 * A WPF binding-group validation rule that lets the first bound item able to validate itself
 * report its errors, and turns the first reported error ID into a failed result carrying that
 * error's description.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Torrimex.iBolt.Common.StudioError
{
  public class GenericDataGridValidationRule : ValidationRule
  {
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
      List<StudioErrorTask> studioErrors = new List<StudioErrorTask>();

      // The rule expects a BindingGroup; any other value makes the cast yield null, and the loop
      // below then throws.
      BindingGroup wholeGroup = value as BindingGroup;
      foreach (object item in wholeGroup.Items)
      {
        if (item is IComponentValidationStudio)
        {
          studioErrors = (item as IComponentValidationStudio).ValidateObj(new StudioErrorTask(), null, null, true);
          // The break stops the scan, so only the first item implementing either interface is
          // validated and later items are ignored.
          break;
        }
        if (item is IEnvEditorValidationStudio)
        {
          studioErrors = (item as IEnvEditorValidationStudio).ValidateObj(new StudioErrorTask());
          break;
        }
      }
      // An empty error list means the group is valid.
      if (studioErrors.Count > 0)
      {
        return new ValidationResult(false, Torrimex.iBolt.Common.Utils.GetErrorDescription(studioErrors[0].ErrorID));
      }
      return ValidationResult.ValidResult;
    }
  }
}
