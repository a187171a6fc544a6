/*
 * Builds the field-level rule set for data view task lines by adding rules to the base field rule
 * set. Numeric field properties get two rules, an operation rule and a date-time pair rule. Object
 * instantiation and attribute properties get one rule each.
 */
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Field;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.DataView
{
  internal class DataViewFieldValidationRuleSet : FieldValidationRulesSet
  {
    public DataViewFieldValidationRuleSet(IValidatable propListContainer) : base(propListContainer)
    {
      AddValidationRule(PropType.FldNum, new DataViewVariableOperationValidationRule());
      AddValidationRule(PropType.FldNum, new DataViewVariableDateTimePairValidationRule());
      AddValidationRule(PropType.ObjInstansiation, new DataViewVariableInstantiationValidationRule());
      AddValidationRule(PropType.Attribute, new VariableAttributeValidationRule());
    }
  }
}
