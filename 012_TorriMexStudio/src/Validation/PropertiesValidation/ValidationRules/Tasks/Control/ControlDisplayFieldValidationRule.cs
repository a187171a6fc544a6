/*
 * Rejects a display field whose referenced field has a blob-type attribute, reporting
 * DitdefstrErrNoBlob; CheckerValidate runs the same test on the element's DisplayField.
 */
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    class ControlDisplayFieldValidationRule : ValidationRuleBase
    {
        #region Overrides of ValidationRuleBase

        public override ValidationResult Validate(object value)
        {
            ValidationResult validationResult = new ValidationResult();
            ComponentElementReference componentElementReference = new ComponentElementReference((ComplexIsn)value);
            // The value is cast to ComplexIsn and its referenced element to Fld; an empty key
            // passes without resolving the element.
            if (componentElementReference != null && !componentElementReference.IsKeyEmpty && ((Fld)componentElementReference.ReferencedElement).Attr.IsTypeOfBlob())
                validationResult.AddError(CreateError(Bridge.StudioDllWrapper.MESSAGE_CODE.DitdefstrErrNoBlob, null));

            return validationResult;
        }

        public override ValidationResult CheckerValidate()
        {
            return this.Validate(DataElement.PropList.DisplayField);
        }

        #endregion
    }
}
