/*
 * Rejects a link field that references a field stored as blob or memo, reporting
 * DitdefstrErrNoBlob; an empty reference passes.
 */
using TorriMex.Studio.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    class ControlLinkFieldValidationRule : ValidationRuleBase
    {
        #region Overrides of ValidationRuleBase

        public override ValidationResult Validate(object value)
        {
            ValidationResult validationResult = new ValidationResult();
            ComponentElementReference componentElementReference = new ComponentElementReference((ComplexIsn)value);
            // The referenced Fld's StorageFldBlobOrMemo decides here, whereas the display-field
            // rule tests the attribute's blob type.
            if (componentElementReference != null && !componentElementReference.IsKeyEmpty && ((Fld)componentElementReference.ReferencedElement).StorageFldBlobOrMemo)
                validationResult.AddError(CreateError(Bridge.StudioDllWrapper.MESSAGE_CODE.DitdefstrErrNoBlob, null));

            return validationResult;
        }

        public override ValidationResult CheckerValidate()
        {
            // Only models and form controls are checked; any other element gets an empty result
            // without reading LinkField.
            if (DataElement is TorriMex.Studio.Repositories.Models.Model || DataElement is ControlData)
                return this.Validate(DataElement.PropList.LinkField);
            else
                return new ValidationResult();
        }

        #endregion
    }
}
