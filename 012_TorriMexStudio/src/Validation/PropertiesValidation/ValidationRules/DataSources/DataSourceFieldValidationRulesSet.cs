/*
 * Registers the property checks for a data-source field on top of what the FieldValidationRulesSet
 * base registers. Each entry pairs a property type with a rule instance, except Name, which is
 * selected by a lambda that reads Fld.Name.
 */
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Field;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources
{
    // Scenario 106058: History: Checker does not check some properties behind 'more' button.
    // Scenario 102828: Checker incorrectly determines the field property as a lowercase property
	internal class DataSourceFieldValidationRulesSet : FieldValidationRulesSet
    {
        #region Ctors
        public DataSourceFieldValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer)
        {
            AddValidationRule(PropType.PartOfDatetime, new PartOfDateTimeValidationRule(), false);
            AddValidationRule(PropType.DbName, new TextLengthValidationRule(30), false);
            // Name is selected by a lambda over Fld instead of a PropType, and this is the one
            // rule in the set that also receives PropertyListContainer as its DataElement.
            AddValidationRule(x => ((Fld)x).Name, new TextLengthValidationRule(30) {DataElement = PropertyListContainer});
            AddValidationRule(PropType.DbInfo, new TextLengthValidationRule(200), false);
            AddValidationRule(PropType.DbType, new TextLengthValidationRule(300), false);
            AddValidationRule(PropType.UserType, new TextLengthValidationRule(300), false);
            AddValidationRule(PropType.DbDefaultValue, new TextLengthValidationRule(300), false);
            AddValidationRule(PropType.Length, new LegalRangeValidationRule(0, 99999), false);
        }
        #endregion
    }
}
