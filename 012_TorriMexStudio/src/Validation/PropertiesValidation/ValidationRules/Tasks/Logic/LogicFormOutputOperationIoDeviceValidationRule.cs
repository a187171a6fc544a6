/*
 * Checks the I/O device picked for a form-output logic operation. CheckerValidate reports BadIo
 * when no device is referenced. Otherwise it passes the device key to Validate, which resolves the
 * device through the task and flags read-only access and HTML media.
 */
using com.torrimex.util;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Program.Logic.Operation;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicFormOutputOperationIoDeviceValidationRule : ValidationRuleBase
    {
         private ValidationResult validationResult;
        public override ValidationResult Validate(object value)
        {
            validationResult = new ValidationResult();

            // An Isn of zero or less means no device is picked, which gives an empty result.
            if (((ReferencedKey)value).Isn > 0)
            {
                LogicFormOutputOperation logicFormOutput = (LogicFormOutputOperation)DataElement;

                TaskElementReference iODeviceRef = logicFormOutput.Task.CreateIODeviceReference(((ReferencedKey)value));
                Program.IODevices.IODevice ioDevice = (Program.IODevices.IODevice)iODeviceRef.ReferencedElement;

                // The two checks are independent, so a read-only HTML device gets both the IoFile
                // and the BadIo errors.
                if (ioDevice.Access == MediaAccess.Read)
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrIoFile);
                }
                if (ioDevice.MediaType == MediaType.Html)
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrBadIo);
                }
            }
            return validationResult;
        }
        public override ValidationResult CheckerValidate()
        {
            var result = new ValidationResult();
            var logicFormOutput = DataElement as LogicFormOutputOperation;
            if (!logicFormOutput.FormOperation.IODevice.HasReferencedElement)
            {
                result.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrBadIo);
            }
            else
            {
                result.Combine(Validate(logicFormOutput.FormOperation.IODevice.ReferencedElementKey));
            }
            return result;
        }
    }
}
