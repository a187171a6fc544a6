/*
 * Reports at most one error for a foreign key's referenced table. A missing table comes first;
 * only when a table is present is an empty table name reported.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.ForeignKeys
{
	internal class DataSourceForeignKeyReferencedDbhValidationRule : ValidationRuleBase
	{
		public override ValidationResult CheckerValidate()
		{
			ValidationResult results = new ValidationResult();

			ForeignKey foreignKey = (ForeignKey)DataElement;

			if (foreignKey.ReferencedDbh.ReferencedElement == null)
				results.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ForkeyTabStrBad));
			else if (string.IsNullOrEmpty(foreignKey.ReferencedDbhName))
				results.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.DbhtabStrErrNoDbSourcename));
			// Validate returns an empty result, so Combine changes nothing.
			results.Combine(Validate(foreignKey.ReferencedDbh.ReferencedElementKey));

			return results;
		}

		public override ValidationResult Validate(object value)
		{
			return new ValidationResult();
		}
	}
}
