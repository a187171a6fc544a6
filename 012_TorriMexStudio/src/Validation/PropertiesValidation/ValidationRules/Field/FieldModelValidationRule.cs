/*
 * Holds two pieces: a rule that rejects a model reference on a non-virtual field when the
 * referenced model has array or .NET field style, and the rule set that registers field rules by
 * property type. The set adds the model check, two CellModel rules (a model-type check, then the
 * cell-model check), picture, COM object-name and type-library checks, and text-length limits for
 * descriptive properties.
 */
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Field
{
    class FieldModelValidationRule : FieldValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {
            MgModel model = (MgModel)value;
            ValidationResult result = new ValidationResult();
            // GetModelReference resolves the MgModel to its repository entry; a null entry skips
            // every check.
            TorriMex.Studio.Repositories.Models.Model referencedModel = (TorriMex.Studio.Repositories.Models.Model)model.GetModelReference().ReferencedElement;

            // Only non-virtual fields are restricted, matching the "real field" message codes.
            if (referencedModel != null && !Fld.IsVirtual)
            {
                // Array and .NET styles are tested in turn, so at most one error is added.
                if (referencedModel.PropList.FieldStyle == FldStyle.ARRAY)
                {
                    ValidationError validationError = new ValidationError(StudioDllWrapper.MESSAGE_CODE.ErrorVectorFieldModelNotSupportedForRealField);
                    result.AddError(validationError);
                }
                else if (referencedModel.PropList.FieldStyle == FldStyle.DOT_NET)
                {
                    ValidationError validationError = new ValidationError(StudioDllWrapper.MESSAGE_CODE.ErrorDotNetFieldModelNotSupportedForRealField);
                    result.AddError(validationError);
                }
            }
            return result;
        }

        public override ValidationResult CheckerValidate()
        {
            // With no model set there is nothing to resolve, so the result is empty.
            if (DataElement.PropList.Model != null)
            {
                return this.Validate(DataElement.PropList.Model);
            }
            return new ValidationResult();
        }
    }
    internal class FieldValidationRulesSet : ValidationRulesSet
    {

        public FieldValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
            this.AddValidationRule(PropType.Model, new FieldModelValidationRule(), false);
            this.AddValidationRule(PropType.CellModel, new ModelTypeValidationRule(), false);
            this.AddValidationRule(PropType.CellModel, new Model.CellModelValidationRule(), false);

            // The numbers passed to TextLengthValidationRule are the length limits: description
            // 30, null display 300, range 255, remote host 260, and both display names 255.
            AddValidationRule(PropType.FldDesc, new TextLengthValidationRule(30), false);
            this.AddValidationRule(PropType.Picture, new VariablePictureValidationRule(), false);

            this.AddValidationRule(PropType.ComClass, new VariableObjectNameValidationRule(), false);
            this.AddValidationRule(PropType.Typelib, new VariableTypeLibValidationRule(), false);

            this.AddValidationRule(PropType.NullDisplay, new TextLengthValidationRule(300), false);
            this.AddValidationRule(PropType.Range, new TextLengthValidationRule(255), false);
            this.AddValidationRule(PropType.ComRemoteHost, new TextLengthValidationRule(260), false);
            this.AddValidationRule(PropType.DisplayName, new TextLengthValidationRule(255), false);
            this.AddValidationRule(PropType.TaskVarDisplayName, new TextLengthValidationRule(255), false);

        }
    }
}
