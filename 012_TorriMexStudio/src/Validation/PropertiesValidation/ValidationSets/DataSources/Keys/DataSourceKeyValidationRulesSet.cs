/*
 * Builds the validation set for data source keys. Name, database name and clustering rules are
 * tied to property types. The segment-count and segments-length rules are tied to selectors on the
 * Key, with DataElement set to the container.
 */
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Keys;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationSets.DataSources.Keys
{
	internal class DataSourceKeyValidationRulesSet : ValidationRulesSet
	{
		public DataSourceKeyValidationRulesSet(IValidatable propListContainer) : base(propListContainer, true)
		{
			// The duplicate-key check is registered under the key's name property, so a duplicate
			// shows up as an error on that property.
			AddValidationRule(PropType.DatasourcekeyName, new DatasourceKeyValidationRule(), false);
			AddValidationRule(PropType.DatasourcekeyDbname, new DatasourceKeyDbNameValidationRule(), false);
			AddValidationRule(PropType.DatasourcekeyIsclustered, new DatasourceKeyIsClustererdValidationRule(), false);
			AddValidationRule(x => ((Key)x).SegmentCount, new DatasourceKeySegmentCountValidationRule { DataElement = PropertyListContainer });
			AddValidationRule(x => ((Key)x).SegmentsLength, new DatasourceKeySegmentsLengthValidationRule { DataElement = PropertyListContainer });
		}
	}
}
