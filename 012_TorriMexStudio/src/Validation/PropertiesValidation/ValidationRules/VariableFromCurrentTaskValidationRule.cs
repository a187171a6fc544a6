/*
 * Variable rule that limits the choice to the current task's data-view variables, by overriding
 * both the scope and the current-task flag of VariableValidationRule.
 */
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
    internal class VariableFromCurrentTaskValidationRule : VariableValidationRule
    {
        protected override VariableScope VariablesScope
        {
            get
            {
                return VariableScope.DataViewOnly;
            }
        }

        protected override bool AllowVariablesFromCurrentTaskDataViewOnly
        {
            get
            {
                return true;
            }
        }
    }
}
