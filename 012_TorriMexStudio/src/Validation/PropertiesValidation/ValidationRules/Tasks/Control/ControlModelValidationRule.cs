using System;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    /// <summary>
    /// Adds to the base model-type checks: .NET controls must match their model's object type, and
    /// static controls must match the model's rich-text setting.
    /// </summary>
    internal class ControlModelValidationRule : ModelTypeValidationRule
    {
        public override ValidationResult Validate(object value)
        {
            ValidationResult validationResult = base.Validate(value);
            if (DataElement.PropList.ModelType.IsCtrlDOTNet())
                validationResult.Combine(ValidateModelType(value));
            else if (DataElement.PropList.ModelType.IsStatic())
                validationResult.Combine(ValidateModelForStaticControls(value));
            return validationResult;
        }

        private ValidationResult ValidateModelForStaticControls(object value)
        {
            ValidationResult validationResult = new ValidationResult();
            var modelControl = (((MgModel)value).GetModelReference().ReferencedElement as TorriMex.Studio.Repositories.Models.Model);
            if (modelControl != null)
            {
                // The localized full name of the control type is used as the error-message
                // argument.
                var ctrlType = Localization.GetStringByDefaultKey(DataElement.PropList.ModelType + "_FullName");
                // The control and its model must agree on rich-text display; a mismatch either way
                // is an error.
                if (DataElement.PropList.IsRtfTextAsStatic() && !modelControl.PropList.IsRtfTextAsStatic())
                    validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorNonRTFModelForRTFControl, ctrlType));
                else if (!DataElement.PropList.IsRtfTextAsStatic() && modelControl.PropList.IsRtfTextAsStatic())
                    validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorRTFModelForNonRTFControl, ctrlType));
            }
            return validationResult;
        }

        private ValidationResult ValidateModelType(object value)
        {
            ValidationResult validationResult = new ValidationResult();
            var modelControl = (((MgModel)value).GetModelReference().ReferencedElement as TorriMex.Studio.Repositories.Models.Model);
            if (modelControl != null)
            {
                // A .NET model with no object type gets its own error before any comparison with
                // the bound variable.
                if (string.IsNullOrEmpty(modelControl.PropList.RealObjectType))
                    validationResult.AddError(new ValidationError(StudioDllWrapper.MESSAGE_CODE.DotnetStrObjectMustbeDefine));
                else if (DataElement is TorriMex.Studio.Program.ITaskElement && DataElement.PropList.DotnetObject != null)
                {
                    var dnFld = ((ITaskElement)DataElement).Task.CreateVariableReference(DataElement.PropList.DotnetObject).DefiningFld();
                    if (!modelControl.PropList.RealObjectType.Equals(dnFld.PropList.RealObjectType))
                        validationResult.AddError(new ValidationError(StudioDllWrapper.MESSAGE_CODE.DotnetStrNotIdenticalObjectType));
                }
            }
            return validationResult;
        }
    }
}
