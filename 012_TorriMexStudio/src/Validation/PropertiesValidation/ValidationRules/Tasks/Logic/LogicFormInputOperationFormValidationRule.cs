/*
 * Checks the form picked for a form-input logic operation. CheckerValidate reports a missing form
 * and then an empty form. Only a non-empty form's key goes on to Validate, which resolves it
 * through the task and rejects browser, frameset, merge and web-online-response forms. The ioForm
 * field carries the resolved form into the two Is... helpers, so they work only after one of those
 * methods has set it.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicFormInputOperationFormValidationRule : ValidationRuleBase
    {
        /// <summary>
        /// Set by Validate and CheckerValidate; IsFormMergeOrFrameset and IsFormEmpty read it, and
        /// on a fresh rule it is null.
        /// </summary>
        IOForm ioForm;
        private Program.Task task;
      
        public override ValidationResult Validate(object value)
        {
            var validationResult = new ValidationResult();
            var logicFormInput = (LogicFormInputOperation)DataElement;
            task = logicFormInput.Task;
            // A null value or an Isn of zero or less means no form is picked, which gives an empty
            // result.
            if (value != null && ((ReferencedKey)value).Isn > 0)
            {
                TaskElementReference taskElementRefernce = task.CreateIOFormReference((ReferencedKey)value);
                ioForm = (IOForm)taskElementRefernce.ReferencedElement;
                if (IsFormMergeOrFrameset())
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrFormInput);
                }
            }
            return validationResult;
        }
        public bool IsFormMergeOrFrameset()
        {
            if (ioForm.IsBrowser || ioForm.IsFrameSet || ioForm.IsMerge || ioForm.PropertyListModel == ModelType.WebonlineResponse)
            {
                return true;
            }
            return false;
        }
        public bool IsFormEmpty()
        {
            if (ioForm.Children.Count == 0)
            {
                return true;
            }
            return false;
        }
        public override ValidationResult CheckerValidate()
        {
            var result = new ValidationResult();
            var logicFormInput = DataElement as LogicFormInputOperation;
            if (!logicFormInput.FormOperation.IOForm.HasReferencedElement)
            {
                result.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrForm);
            }
            else
            {
                ioForm = (IOForm)logicFormInput.FormOperation.IOForm.ReferencedElement;
                // This test comes before Validate runs, so an empty form gets only the empty-form
                // error.
                if (IsFormEmpty())
                {
                    result.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrImpEmptyForm);
                }
                else
                {
                    result.Combine(Validate(logicFormInput.FormOperation.IOForm.ReferencedElementKey));
                }
            }
            return result;
        }
    }
}
