/*
 * Registers the rules for a merge parameter: its display-name rule and expression attribute checks
 * on its name, variable and format expressions.
 */
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Validation.PropertiesValidation.Tasks.IOForm;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Form
{
    class MergeValidationRulesSet : ValidationRulesSet
    {
        #region Ctor
        public MergeValidationRulesSet(IValidatable propListContainer) : base(propListContainer, true)
        {
            // Each rule is bound to a MergeParam member through a selector, and each rule's
            // DataElement is set to the container.
            AddValidationRule(x => ((MergeParam)x).DisplayName, new MergeParamDisplayNameValidationRule() { DataElement = PropertyListContainer});
            AddValidationRule(x => ((MergeParam)x).NameExpression, new ExpressionAttributeValidationRule() { DataElement = PropertyListContainer});
            AddValidationRule(x => ((MergeParam)x).VariableExpression, new ExpressionAttributeValidationRule() { DataElement = PropertyListContainer});
            AddValidationRule(x => ((MergeParam)x).FormatExpression, new ExpressionAttributeValidationRule() { DataElement = PropertyListContainer});
        }
        #endregion
    }
}
