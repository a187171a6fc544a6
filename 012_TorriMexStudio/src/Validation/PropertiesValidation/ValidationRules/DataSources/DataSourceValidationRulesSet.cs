/*
 * Builds the property checks for a data-source definition in its constructor, pairing each
 * property type, or a selector for Comment, with one rule instance. The public-name and comment
 * rules get the validated container as DataElement. The public-name rule also gets the
 * data-element collection of the project's main component repository.
 */
using TorriMex.Studio.Project;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Tables;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources
{
    // Scenarios	108739,108767.1
    internal class DataSourceValidationRulesSet : ValidationRulesSet
    {
        #region Ctors
        public DataSourceValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
            AddValidationRule(PropType.DatasourceDbName, new TextLengthValidationRule(259));
            AddValidationRule(PropType.DatasourceName, new TextLengthValidationRule(30));
            // The public-name rule needs both the element being checked and the main component's
            // data-element collection to check against; both are assigned when this set is
            // constructed.
            AddValidationRule(PropType.DatasourcePublicName, new PublicNameValidationRule 
            {
                DataElement = PropertyListContainer,
                DataElementCollection = ProjectManager.Instance.MainComponent.DataRepository.DataElementCollection
            });
            AddValidationRule(PropType.DatasourceKey, new DatasourcekeyValidationRule());
            AddValidationRule(e => ((DataSourceDefinition)e).Comment, new TextLengthValidationRule(1000) {DataElement = PropertyListContainer});
            AddValidationRule(PropType.DatasourceOwner, new TextLengthValidationRule(30));
            AddValidationRule(PropType.DatasourceAccesskey, new TextLengthValidationRule(30));
            AddValidationRule(PropType.DatasourceDatabaseInformation, new TextLengthValidationRule(200));
            AddValidationRule(PropType.DatasourceHintText, new TextLengthValidationRule(255));
            AddValidationRule(PropType.DatasourceArraySize, new LegalRangeValidationRule(0, 9999));
        }
        #endregion
    }
}
