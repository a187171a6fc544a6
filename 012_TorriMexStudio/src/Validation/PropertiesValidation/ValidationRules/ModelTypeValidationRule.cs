/*
 * Checks that a selected model fits the kind of item it is applied to. Validate(object) uses the
 * element's own model type. The protected overload takes the expected type, so subclasses such as
 * FieldModelTypeValidationRule can supply another one. CheckerValidate applies the check only to a
 * column's cell model.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Environment;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Models;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
    public class ModelTypeValidationRule : ValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {
            //Model is of MgModel Type in .net...but in the UI we are building combobox of basic .net type its breakdown to components.
            //therefore the validation value is gotten in a  Complex-Isn - component which is replaced with the MgModel .
            MgModel mgModel = value as MgModel;
            // A value that is not an MgModel becomes null, and then no error is reported.
            return Validate(mgModel, this.DataElement.PropList.ModelType);
        }

        protected ValidationResult Validate(MgModel mgModel, ModelType modelType)
        {
            ValidationResult validationResult = new ValidationResult();

            if (mgModel != null)
            {
                // A placeholder Isn for an unavailable item is reported on its own and ends the
                // check.
                if (mgModel.Model != null && mgModel.Model.ItIsDummyIsnForItemNotAvailable)
                {
                    validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ItemNotAvailable));
                    return validationResult;
                }

                if (mgModel.GetModelReference().ReferencedElement is TorriMex.Studio.Repositories.Models.Model modeElement)
                {
                    var CheckIfTypeControlDotNet = true;
                    var modelPropList = modeElement.PropList;
                    // When the model has no RealObjectType property, the .NET control test counts
                    // as passed.
                    if (modelPropList.IsPropertyExistsInModel(PropType.RealObjectType))
                    {
                        CheckIfTypeControlDotNet = DotNetControlWrapper.IsDotNetTypeControl(modelPropList.GetDotNetObjectType());
                    }
                    // This fails when the model's type differs from the expected type. It also
                    // fails when a .NET control model names a .NET type that is not a control. The
                    // message uses the localized "<type>_FullName" text.
                    if (modelPropList.ModelType != modelType ||
                        (modelType.IsCtrlDOTNet() && !CheckIfTypeControlDotNet))
                    {
                        string modelTypeName = Localization.GetStringByDefaultKey($"{modelType}_FullName");
                        validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorSupportedType, modelTypeName));
                    }
                }
            }
            return validationResult;
        }

        public override ValidationResult CheckerValidate()
        {
            // Only a column's CellModel property is checked by the checker. Every other element or
            // property gets an empty result.
            if (this.DataElement is Fld && this.PropType == PropType.CellModel)
            {
                return Validate(this.DataElement.PropList.CellModel);
            }
            return new ValidationResult();
        }
    }
}
