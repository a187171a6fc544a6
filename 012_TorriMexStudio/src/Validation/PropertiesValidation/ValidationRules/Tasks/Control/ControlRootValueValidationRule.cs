/*
 * Checks that the expression chosen as a control's root value yields a storage type the control
 * can use. The stored expression number is mapped to a display index, and the native validation
 * wrapper returns that expression's attribute. Only alpha, boolean, numeric and unicode types
 * pass.
 */
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;
using TorriMex.Studio.Validation.PropertiesValidation;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    class ControlRootValueValidationRule : ValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {
            ValidationResult valRes = new ValidationResult();
            // The value is the expression's stored number, not its position, so it is first mapped
            // to the display index that the native lookup expects.
            int displayIndex = ((ITaskElement)DataElement).Task.ExpressionsCollection.Isn2DisplayIdx((int)value);
            System.IntPtr exprHandle;
            StorageAttributeType type = (StorageAttributeType)StudioDllWrapper.Instance.Validation.ExpAttr(((ITaskElement)DataElement).Task.ExpressionsCollection.Handle,
                                                                                                            displayIndex,
                                                                                                            out exprHandle);
            switch (type)
            {
                case StorageAttributeType.ALPHA:
                case StorageAttributeType.BOOLEAN:
                case StorageAttributeType.NUMERIC:
                case StorageAttributeType.UNICODE:
                    break;
                // Any other attribute replaces the empty result with a single
                // unsupported-data-type error.
                default:
                    valRes = new ValidationResult(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorNodeTypeSupportedDataType));
                    break;
            }
            return valRes;
        }

        public override ValidationResult CheckerValidate()
        {
            return Validate(DataElement.PropList.GetPropertyExpression(PropType));
        }
    }
}
