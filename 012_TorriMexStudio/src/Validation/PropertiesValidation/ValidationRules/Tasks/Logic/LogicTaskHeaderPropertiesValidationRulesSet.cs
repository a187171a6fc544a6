/*
 * Builds the rule set for a logic task header by registering the header type rule under the
 * LogicUnit property with false; LogicVariableHeaderValidationRulesSet extends it.
 */
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicTaskHeaderPropertiesValidationRulesSet : LogicValidationRulesSet
    {
        public LogicTaskHeaderPropertiesValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer)
        {
            AddValidationRule(PropType.LogicUnit, new LogicHeaderTypeValidationRule(), false);
        }
    }
}
