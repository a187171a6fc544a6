/*
 * Builds the rule set for an update logic operation by registering the incremental rule under the
 * Incremental property and the variable rule under the Variable property, both with false.
 */
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicUpdateOperationValidationRulesSet : LogicValidationRulesSet
    {
        public LogicUpdateOperationValidationRulesSet(IValidatable propertyListContainer)
            : base(propertyListContainer)
        {
            AddValidationRule(PropType.Incremental, new LogicUpdateIncrementalValidationRule(), false);
            AddValidationRule(PropType.Variable, new LogicUpdateVariableValidationRule(), false);
        }
    }
}
