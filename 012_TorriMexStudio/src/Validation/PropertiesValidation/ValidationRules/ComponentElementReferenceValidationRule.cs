/*
 * Validates a property that points at another component element, given as a ComplexIsn. A
 * placeholder for an unavailable item yields one error, and an Isn of 0 or -1 skips every check.
 * Otherwise the reference is resolved through the container's task and its display index is worked
 * out; subtask ids and external-subform program numbers go through the program's subtask table. An
 * error is added when that index is 0, and another when the referenced element's model type is not
 * allowed by the property's RepositoryStrategy. The checker path performs no checks.
 */
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Utils;
using StudioDllWrapper = TorriMex.Studio.Bridge.StudioDllWrapper;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
    internal class ComponentElementReferenceValidationRule : ValidationRuleBase
    {
        /// <summary>
        /// Supplies the task used to resolve the reference and to look up subtasks; set once by the
        /// constructor.
        /// </summary>
        IPropertyListContainer propListContainer = null;

        public ComponentElementReferenceValidationRule(IPropertyListContainer propListContainer)
        {
            this.propListContainer = propListContainer;
        }

        public override ValidationResult Validate(object value)
        {
            ValidationResult result = new ValidationResult();
            ComplexIsn referenceDetailsOfProperty = (ComplexIsn)value;
            IPropertyListContainer referene;
            int displayIndex = 0;

            if (referenceDetailsOfProperty != null)
            {
                // A placeholder entry is reported as unavailable, and nothing else about it is
                // checked.
                if (referenceDetailsOfProperty.ItIsDummyIsnForItemNotAvailable)
                {
                    result.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ItemNotAvailable));
                }
                else if ((referenceDetailsOfProperty.Isn != 0) && (referenceDetailsOfProperty.Isn != -1))// Not in repository
                {
                    ComponentElementReference referenceToComponentElements =
                        new ComponentElementReference(referenceDetailsOfProperty, propListContainer.PropertiesViewModel.Task);

                    // For external subforms the lookup also passes the task's Path; subtask ids
                    // use the overload without it; every other property takes the index the
                    // reference computed itself.
                    if ((this.PropType == PropType.PrgtskNum && PropList.IsPropertyExistsInModel(PropType.SubformType) &&
                        PropList.SubformType == SubformType.Exterrnal))
                        displayIndex = propListContainer.PropertiesViewModel.Task.Program.SubTaskIsnToDisplayIndex(
                                                            propListContainer.PropertiesViewModel.Task.Path, referenceToComponentElements.ReferencedElementKey.Isn);
                    else if (this.PropType == PropType.SubtaskId)
                        displayIndex = propListContainer.PropertiesViewModel.Task.Program.SubTaskIsnToDisplayIndex(referenceToComponentElements.ReferencedElementKey.Isn);
                    else
                        displayIndex = referenceToComponentElements.DisplayIndex;

                    // A zero index does not stop the model-type check below, so both errors can be
                    // reported together; the error gives the range 0 to MaxDisplayIndex.
                    if (displayIndex == 0)
                    {// Reference not in current component
                        result.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange, 0, referenceToComponentElements.MaxDisplayIndex));
                    }

                    // A null strategy turns off the model-type check below.
                    RepositoryStrategy repositoryStrategy = DataElement.PropertiesViewModel.GetStrategy<RepositoryStrategy>(PropType);
                    // In the same two cases as the index lookup, the referenced element is fetched
                    // as a subtask of the current task instead of from the reference.
                    if ((this.PropType == PropType.SubtaskId) || 
                         (this.PropType == PropType.PrgtskNum && PropList.IsPropertyExistsInModel(PropType.SubformType) &&
                         PropList.SubformType == SubformType.Exterrnal))
                    {
                        referene   = (propListContainer.PropertiesViewModel.Task.Program.GetCurrentTaskSubTask(
                                                    referenceToComponentElements.ReferencedElementKey.Isn));
                    }
                    else
                    {
                        // The explicit cast throws if ReferencedElement is non-null but not an
                        // IPropertyListContainer.
                        referene = (IPropertyListContainer)(referenceToComponentElements.ReferencedElement);
                    }
                    // SelectProgram and PrgtskNum are exempt from the model-type check; the error
                    // lists the allowed types joined with "and".
                    if ((referene != null) && (referene.PropList != null) && (repositoryStrategy != null) && 
                        (this.PropType != PropType.SelectProgram) && (this.PropType != PropType.PrgtskNum) &&
                        (!repositoryStrategy.AllowedModelTypes.Contains(referene.PropList.ModelType)))
                    {
                        result.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorSupportedType, GetTypesString(repositoryStrategy.AllowedModelTypes, Conjunction.And)));
                    }
                }
            }
            return result;        }

        /// <summary>
        /// Returns an empty result; this rule acts only when a value is validated directly.
        /// </summary>
        public override ValidationResult CheckerValidate()
        {
            ValidationResult result = new ValidationResult();

            return result;
        }        
    }
}
