using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Keys
{
    /// <summary>
    /// The checker rules of one index of a table, each bound to the key property it reports on.
    /// </summary>
    internal class DataSourceKeyValidationRulesSet : ValidationRulesSet
    {
        #region Ctors
        public DataSourceKeyValidationRulesSet(IValidatable propListContainer)
            : base(propListContainer, true)
        {
            AddValidationRule(x => ((Key)x).Name, new DatasourceKeyValidationRule() { DataElement = PropertyListContainer });
            AddValidationRule(x => ((Key)x).DbName, new DatasourceKeyDbNameValidationRule() { DataElement = PropertyListContainer });
            AddValidationRule(x => ((Key)x).IsClustered, new DatasourceKeyIsClustererdValidationRule() { DataElement = PropertyListContainer });
            AddValidationRule(x => ((Key)x).SegmentCount, new DatasourceKeySegmentCountValidationRule() { DataElement = PropertyListContainer });
            AddValidationRule(x => ((Key)x).SegmentsLength, new DatasourceKeySegmentsLengthValidationRule() { DataElement = PropertyListContainer });
        }
        #endregion
    }
}
