/*
 * Registers rules for a right: Name limited to 30, Key limited to 10, Comment limited to 1000, and
 * a public-name rule given the main component's rights collection, read when the set is
 * constructed. Every rule is bound to the set's container.
 */
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Rights;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Repositories
{
    class RightValidationRulesSet : ValidationRulesSet
    {
       
        public RightValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
            AddValidationRule((x) => ((Right)x).Name, new TextLengthValidationRule(30) { DataElement = this.PropertyListContainer });
            AddValidationRule((x) => ((Right)x).PublicName, new PublicNameValidationRule() { DataElement = this.PropertyListContainer, DataElementCollection = ProjectManager.Instance.MainComponent.RightsRepository.DataElementCollection });
            AddValidationRule((x) => ((Right)x).Key, new TextLengthValidationRule(10) { DataElement = this.PropertyListContainer });
            AddValidationRule((x) => ((Right)x).Comment, new TextLengthValidationRule(1000) { DataElement = this.PropertyListContainer });
        }     
     
    }
}
