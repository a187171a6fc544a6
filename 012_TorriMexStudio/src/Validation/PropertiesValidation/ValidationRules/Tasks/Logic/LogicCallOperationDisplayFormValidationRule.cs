/*
 * Checks the display form chosen on a call operation. A form is rejected when it is a merge form
 * or a browser form. It is also rejected when it is a rich-client form or frame set and the task
 * is not rich client.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Program.Logic.Operation;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
  internal class LogicCallOperationDisplayFormValidationRule : ValidationRuleBase
  {
    public override ValidationResult Validate(object value)
    {
      ValidationResult validationResult = new ValidationResult();

      Task task = DataElement.PropertiesViewModel.Task;

      // The value is the form's Isn. Zero or negative means no form is set, so no lookup is made
      // and the result is empty.
      if ((int)value > 0)
      {
        DisplayForm displayForm = (DisplayForm)task.DisplayForms.GetByIsn((int)value);

        if (displayForm.IsMerge || displayForm.IsBrowser || (!task.IsTaskRichClient && displayForm.IsRCFormOrFrameSet))
          validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ExptabErrForm);
      }

      return validationResult;
    }

    public override ValidationResult CheckerValidate()
    {
      // Checker runs pass the Isn stored on the call mode's display form reference through the
      // same checks as property edits.
      int idx = ((LogicCallOperation)DataElement).CallModeObject.DisplayForm.ReferencedElementKey;
      return Validate(idx);
    }
  }
}
