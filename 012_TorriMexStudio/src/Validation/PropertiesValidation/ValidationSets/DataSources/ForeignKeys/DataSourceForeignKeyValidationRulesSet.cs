/*
 * Builds the validation set for foreign keys. Three rules are tied to property types; the
 * segment-count rule is tied to a selector on SegmentCount and is given the container as its
 * element up front.
 */
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.ForeignKeys;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationSets.DataSources.ForeignKeys
{
	internal class DataSourceForeignKeyValidationRulesSet : ValidationRulesSet
	{
		public DataSourceForeignKeyValidationRulesSet(IValidatable propListContainer) : base(propListContainer, true)
		{
			AddValidationRule(PropType.DatasourceforeignkeyPrimarykey, new DataSourceForeignKeyPrimaryKeyValidationRule(), false);
			AddValidationRule(PropType.DatasourceforeignkeyReftable, new DataSourceForeignKeyReferencedDbhValidationRule(), false);
			AddValidationRule(PropType.DatasourceforeignkeyName, new DataSourceForeignKeyNameValidationRule(), false);
			// This rule has no property type, so its DataElement is set here from the container
			// instead of being assigned by the set.
			AddValidationRule(x => ((ForeignKey)x).SegmentCount, new DataSourceForeignKeySegmentCountValidationRule { DataElement = PropertyListContainer });
		}
	}
}
