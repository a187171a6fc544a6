/*
 * Builds the rule set for a form-output logic operation by registering the I/O device rule under
 * the Io property and the form rule under the Form property, both with false.
 */
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicFormOutputOperationValidationRuleSet : LogicValidationRulesSet
    {
        public LogicFormOutputOperationValidationRuleSet(IValidatable propListContainer)
            : base(propListContainer)
        {
            AddValidationRule(PropType.Io, new LogicFormOutputOperationIoDeviceValidationRule(), false);
            AddValidationRule(PropType.Form, new LogicFormOutputOperationFormValidationRule(), false);

        }
    }
}
