/*
 * Checks the I/O device picked for a form-input logic operation. Validate resolves the device key
 * through the task and flags HTML media, or else write or append access. If the operation's Form
 * property is set, it also flags a variable-media device paired with a non-text form.
 * CheckerValidate only feeds the operation's device key into Validate, and the validationResult
 * field is replaced on every call.
 */
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Program;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.IOForms;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicFormInputOperationIoDeviceValidationRule : ValidationRuleBase
    {
        private ValidationResult validationResult;

        public override ValidationResult Validate(object value)
        {
            validationResult = new ValidationResult();

            if (((ReferencedKey)value).Isn > 0)
            {
                LogicFormInputOperation logicFormInput = (LogicFormInputOperation)DataElement;
                TaskElementReference iODeviceRef = logicFormInput.Task.CreateIODeviceReference((ReferencedKey)value);
                // The form comes from the operation's own property list rather than from value, so
                // the device is checked against the form currently set; a form Isn of zero or less
                // skips the text-form check.
                int formIsn = logicFormInput.PropList.Form.Isn;
                int formParent = logicFormInput.PropList.Form.Parent;
                Program.IODevices.IODevice ioDevice = (Program.IODevices.IODevice)iODeviceRef.ReferencedElement;
                if (ioDevice.MediaType == MediaType.Html)
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrBadIo);
                }
                else if (ioDevice.Access == MediaAccess.Write || ioDevice.Access == MediaAccess.Append)
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrIoFile);
                }
                if (formIsn > 0)
                {
                    IOForm ioForm = (IOForm)logicFormInput.Task.CreateIOFormReference(formIsn, formParent).ReferencedElement;
                    if (ioDevice.MediaType == MediaType.Variable && !ioForm.IsText)
                    {
                        validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabErrVarioReadErr);
                    }
                }
            }
            return validationResult;
        }
        public override ValidationResult CheckerValidate()
        {
            var logicFormInput = (LogicFormInputOperation)DataElement;
            return Validate(logicFormInput.FormOperation.IODevice.ReferencedElementKey);
        }
    }
}
