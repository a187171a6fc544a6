using TorriMex.Studio.Property;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.DataView
{
    /// <summary>
    /// DataView Header Validation Rules
    /// </summary>
    class DataViewHeaderValidationRulesSet : ValidationRulesSet
    {
        public DataViewHeaderValidationRulesSet(IValidatable propListContainer) : base(propListContainer, true)
        {
            // Description text may be at most 30 characters.
            AddValidationRule(PropType.DataSrcDesc, new TextLengthValidationRule(30), false);

            AddValidationRule(PropType.XmlSrcVariable, new DataViewHeaderXmlSrcVariableValidationRule(), false);

            AddValidationRule(PropType.DataSrcNum, new DataViewHeaderDataSrcNumValidationRule(), false);

            // The ReturnValue property is checked with the success indication rule.
            AddValidationRule(PropType.ReturnValue, new DataViewHeaderSuccessIndicationValidationRule(), false); //#Iris - equivalent in .NET to ValidateSuccessIndication of JVee

            AddValidationRule(PropType.ShareMode, new DataViewHeaderShareModeValidationRule(), false); //based on CheckMode or CheckModificationMode of VeeBase - Handle Share Mode of Xml

            AddValidationRule(PropType.OpenMode, new DataViewHeaderOpenModeValidationRule(), false);

            AddValidationRule(PropType.Index, new DataViewHeaderIndexValidationRule(), false);
        }
    }
}
