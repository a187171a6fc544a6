/*
 * Validates a field's model selection. The ComplexIsn picked in the UI is wrapped in an MgModel,
 * which is then checked against the Field model type.
 */
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
    public class FieldModelTypeValidationRule : ModelTypeValidationRule
    {
        public override ValidationResult Validate(object value)
        {
            MgModel mgModel = new MgModel();
            mgModel.Model = value as ComplexIsn;
            mgModel.GetModelReference();
            // The expected type is always ModelType.Field, not the element's own ModelType.
            return base.Validate(mgModel, ModelType.Field);
        }
    }
}
