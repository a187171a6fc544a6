/*
 * Validates the display name of a merge parameter on an IO form. The name must not exceed
 * MaxStringLength.Name, and it must not repeat the display name of another merge parameter in the
 * same form's merge tags. CheckerValidate runs the check on the parameter's stored display name.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Repositories;

namespace TorriMex.Studio.Validation.PropertiesValidation.Tasks.IOForm
{
    internal class MergeParamDisplayNameValidationRule : ValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {
            ValidationResult result = new ValidationResult();
            // A value that is too long is reported with its actual length and the limit.
            if (((string)value).Length > MaxStringLength.Name)
            {
                result.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorStringIsTooLong, ((string)value).Length, MaxStringLength.Name));
            }

            // The duplicate search runs only if the length check passed, so at most one of the two
            // errors is reported.
            if (result.IsValid)
            {
                MergeParam currMergeParam = (MergeParam)this.DataElement;
                // The form is found in the owning task by FormIsn, and its MergeTags property list
                // entry holds all merge parameters of that form.
                MergeDataMultipleElementManager mergeDataMultipleElementManager =
                    (MergeDataMultipleElementManager)((Program.IOForms.IOForm)currMergeParam.Task.IOForms.GetByIsn(currMergeParam.FormIsn)).PropList.MergeTags;
                foreach (MergeParam mergeParam in mergeDataMultipleElementManager.DataElementCollection.Items)
                {

                    // The parameter itself is skipped by Isn, and empty names never count as
                    // duplicates. The loop stops at the first clash, so at most one duplicate
                    // error is added.
                    if (mergeParam.Isn != currMergeParam.Isn &&
                        mergeParam.DisplayName == (string)value && mergeParam.DisplayName != "")
                    {
                        result.AddError(new ValidationError(StudioDllWrapper.MESSAGE_CODE.MrgtabStrTmplDuptagErr, value));
                        break;
                    }
                }
            }
            return result;
        }

        public override ValidationResult CheckerValidate()
        {
           return Validate(((MergeParam)this.DataElement).DisplayName);
        }
    }
}
