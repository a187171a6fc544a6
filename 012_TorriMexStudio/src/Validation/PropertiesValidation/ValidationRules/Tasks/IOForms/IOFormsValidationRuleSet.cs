/*
 * Extends the form property rules for IO forms with a report-number range check. A print-attribute
 * check on Color is added only for text-model forms.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Form;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.IOForms
{
    public class IOFormsValidationRuleSet : FormPropertiesValidationRulesSet
    {
        #region Ctor
        public IOFormsValidationRuleSet(IValidatable propListContainer)
      : base(propListContainer)
        {
            // The rule's DataElement is set explicitly, and ReportNumber is selected from the IO
            // form.
            AddValidationRule(x => ((Program.IOForms.IOForm)x).ReportNumber, new IOFormsReportNumberValidationRule() { DataElement = PropertyListContainer });

            // The model type is read once at construction, so the Color rule is added only for
            // forms that are text-model when the set is built.
            if (((IPropertyListContainer)propListContainer).PropList.ModelType == ModelType.FormText)
            {
                AddValidationRule(PropType.Color, new PrintAttributeValidationRule(), false);
            }
        }

        #endregion
    }
}
