/*
 * Checks the form picked for a form-output logic operation against the I/O device it writes to.
 * Validate resolves the form from the key it is given and the device from the operation's Io
 * property. It runs four checks only when both are set, and each failing check adds its own error,
 * so several can appear together. The task, ioDevice and ioForm fields carry the resolved objects
 * into the helper predicates, which therefore work only after Validate has set them.
 * CheckerValidate simply feeds in the operation's form key.
 */
using System;
using com.torrimex.util;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.IODevices;
using TorriMex.Studio.Program;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.IOForms;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicFormOutputOperationFormValidationRule : ValidationRuleBase
    {
        Program.Task task;
        private Program.IODevices.IODevice ioDevice;
        private IOForm ioForm;
        public override ValidationResult Validate(object value)
        {
            var validationResult = new ValidationResult();
            var logicFormOutput = (LogicFormOutputOperation)DataElement;
            task = logicFormOutput.Task;

            //using IODevice propList to match the IODevice to specific form
            TaskElementReference taskElementRefernce = task.CreateIOFormReference((ReferencedKey)value);
            ioForm = (IOForm)taskElementRefernce.ReferencedElement;
            int IODeviceIsn = logicFormOutput.PropList.Io.Isn;
            int IODeviceParent = logicFormOutput.PropList.Io.Parent;
            TaskElementReference iODeviceRef = task.CreateIODeviceReference(IODeviceIsn, IODeviceParent);

            // An empty form key or a device Isn of zero or less returns an empty result.
            if (!taskElementRefernce.IsKeyEmpty && IODeviceIsn > 0)
            {
                ioDevice = (Program.IODevices.IODevice)iODeviceRef.ReferencedElement;
                if (IsIODeviceVariableAndFormNotMergeOrText())
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabErrVarioWrtErr);
                }
                if (IsFormBigForIOConsole())
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrFormBig);
                }
                if (!IsIODeviceValidForFrameset())
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrNoJavaHtmlPrt);
                }
                if (IsFormMergeAndIODeviceNotVariable())
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrInvalidMedia);
                }
            }
            return validationResult;
        }
        public bool IsIODeviceVariableAndFormNotMergeOrText()
        {
            if (ioDevice.MediaType == MediaType.Variable && !ioForm.IsMerge && !ioForm.IsText)
            {
                return true;
            }
            return false;
        }
        public bool IsFormBigForIOConsole()
        {
            // A console with Rows of zero or less is never flagged; with Rows 24, a form Height of
            // 30 is flagged and a Height of 24 is not.
            if (ioDevice.MediaType == MediaType.Console && ioDevice.Rows > 0 && ioForm.PropList.Height > ioDevice.Rows)
            {
                return true;
            }
            return false;
        }
        public bool IsIODeviceValidForFrameset()
        {
            // Returns false only for a frameset form sent to a device that is not a printer,
            // variable or XML variable; non-frameset forms always pass.
            if (ioForm.IsFrameSet && ioDevice.MediaType != MediaType.Printer && ioDevice.MediaType != MediaType.Variable
                && ioDevice.MediaType != MediaType.XmlVariable)
            {
                return false;
            }
            return true;
        }
        public bool IsFormMergeAndIODeviceNotVariable()
        {
            // && binds tighter than ||, so the outer test holds for a merge form on a non-variable
            // device or for any web-online-response form, and the inner test then clears printer
            // and XML-variable devices. A merge form on a console returns true; on a printer it
            // returns false.
            if (ioForm.IsMerge && ioDevice.MediaType != MediaType.Variable|| ioForm.PropertyListModel == ModelType.WebonlineResponse)
            {
                if (ioDevice.MediaType != MediaType.Printer && ioDevice.MediaType != MediaType.XmlVariable)
                {
                    return true;
                }
            }
            return false;
        }
        public override ValidationResult CheckerValidate()
        {
            var logicFormOutput = (LogicFormOutputOperation)DataElement;
            
            return Validate(logicFormOutput.FormOperation.IOForm.ReferencedElementKey);
        }
    }
}
