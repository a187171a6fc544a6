using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.ForeignKeys
{
    /// <summary>
    /// The checker rules of one foreign key of a table, each bound to the property it reports on.
    /// </summary>
    internal class DataSourceForeignKeyValidationRulesSet : ValidationRulesSet
    {
        #region Ctors
        public DataSourceForeignKeyValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
            AddValidationRule(x => ((ForeignKey)x).Name, new DataSourceForeignKeyNameValidationRule() { DataElement = PropertyListContainer });
            AddValidationRule(x => ((ForeignKey)x).ReferencedDbh, new DataSourceForeignKeyReferencedDbhValidationRule() { DataElement = PropertyListContainer });
            AddValidationRule(x => ((ForeignKey)x).ForeignKeyElementReference, new DataSourceForeignKeyPrimaryKeyValidationRule() { DataElement = PropertyListContainer });
            AddValidationRule(x => ((ForeignKey)x).SegmentCount, new DataSourceForeignKeySegmentCountValidationRule() { DataElement = PropertyListContainer });
        }
        #endregion
    }
}
