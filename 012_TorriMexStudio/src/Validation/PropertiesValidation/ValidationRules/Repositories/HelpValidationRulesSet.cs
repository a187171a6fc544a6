/*
 * Builds validation rules for help entries: length limits on Name (30), Comment (1000), Text (500)
 * and File (259), a public-name rule, and font and colour rules. Name, PublicName and Comment are
 * selected through lambdas bound to the set's container; the others are registered by property
 * type.
 */
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Helps;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Repositories
{
    class HelpValidationRulesSet : ValidationRulesSet
    {
       
        public HelpValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
            AddValidationRule((x) => ((Help)x).Name, new TextLengthValidationRule(30) { DataElement = this.PropertyListContainer });
            // The public-name rule gets the main component's help collection, read once when the
            // set is built.
            AddValidationRule((x) => ((Help)x).PublicName, new PublicNameValidationRule() { DataElement = this.PropertyListContainer, DataElementCollection = ProjectManager.Instance.MainComponent.HelpsRepository.DataElementCollection });
            AddValidationRule((x) => ((Help)x).Comment, new TextLengthValidationRule(1000) { DataElement = this.PropertyListContainer });

            this.AddValidationRule(PropType.Text, new TextLengthValidationRule(500), false);
            this.AddValidationRule(PropType.File, new TextLengthValidationRule(259), false);

            this.AddValidationRule(PropType.Font, new FontValidationRule(), false);
            this.AddValidationRule(PropType.Color, new ColorValidationRule(), false);

        }     
     
    }
}
