/*
 * Registers the browser control name rule for a browser form element's "Name" data, using the
 * container as the rule's element.
 */
using TorriMex.Studio.Validation.DataValidation;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Form
{
    class BrowserFormValidationRuleSet : ValidationRulesSet
    {
        public BrowserFormValidationRuleSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
            // The rule's DataElement is set here, since the rule casts it to BrowserFormData.
            AddValidationRule(new DataValidationId("Name"), new BrowserControlNameValidationRule() { DataElement = PropertyListContainer });
        }
    }
}
