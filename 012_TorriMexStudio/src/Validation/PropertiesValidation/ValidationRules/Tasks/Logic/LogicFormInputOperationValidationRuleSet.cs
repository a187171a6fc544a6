/*
 * Builds the rule set for a form-input logic operation by registering the I/O device rule under
 * the Io property and the form rule under the Form property, both with false.
 */
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicFormInputOperationValidationRuleSet : LogicValidationRulesSet
    {
        public LogicFormInputOperationValidationRuleSet(IValidatable propListContainer)
            : base(propListContainer)
        {
            AddValidationRule(PropType.Io, new LogicFormInputOperationIoDeviceValidationRule(), false);
            AddValidationRule(PropType.Form, new LogicFormInputOperationFormValidationRule(), false);
        }
    }
}
