/*
 * Extends the task-header rule set: the base constructor registers the LogicUnit rule, and this
 * adds the variable header rule under the Variable property with false.
 */
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicVariableHeaderValidationRulesSet : LogicTaskHeaderPropertiesValidationRulesSet
    {
        public LogicVariableHeaderValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer)
        {
            AddValidationRule(PropType.Variable,new  LogicVariableHeaderVariableValidationRule(), false);
        }
    }
}
