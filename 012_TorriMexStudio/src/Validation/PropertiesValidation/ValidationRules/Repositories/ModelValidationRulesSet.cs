/*
 * Registers rules for a repository model: Name limited to 30, Comment limited to 1000, and a
 * public-name rule given the main component's model collection. Unlike the other repository sets,
 * the caller chooses whether the base adds its default property rules.
 */
using TorriMex.Studio.Project;
using TorriMex.Studio.Repositories.Models;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Repositories
{
    class ModelValidationRulesSet : ValidationRulesSet
    {       
     
        public ModelValidationRulesSet(IValidatable propListContainer, bool addDefaultPropertyValidationRules)
            : base(propListContainer, addDefaultPropertyValidationRules)
        {
            AddValidationRule((x) => ((TorriMex.Studio.Repositories.Models.Model)x).Name, new TextLengthValidationRule(30) { DataElement = this.PropertyListContainer });
            AddValidationRule((x) => ((TorriMex.Studio.Repositories.Models.Model)x).PublicName, new PublicNameValidationRule() { DataElement = this.PropertyListContainer, DataElementCollection = ProjectManager.Instance.MainComponent.ModelsRepository.DataElementCollection });
            AddValidationRule((x) => ((TorriMex.Studio.Repositories.Models.Model)x).Comment, new TextLengthValidationRule(1000) { DataElement = this.PropertyListContainer });
        }     
     
    }
}
