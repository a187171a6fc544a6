/*
 * Checks a foreign key's name, but only for SQL tables. An empty name is an error. Otherwise the
 * name is compared with the keys that follow this one, and a match counts as a duplicate when both
 * keys are created in the database.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.ForeignKeys
{
	internal class DataSourceForeignKeyNameValidationRule : ValidationRuleBase
	{
		public override ValidationResult CheckerValidate()
		{
			ValidationResult results = new ValidationResult();

			ForeignKey foreignKey = (ForeignKey)DataElement;

			// For SQL tables, a name must be specified
			if (foreignKey.Dbh.FmInfo.IsSQLTable)
			{
				if (string.IsNullOrEmpty(foreignKey.Name))
				{
					results.AddError(StudioDllWrapper.MESSAGE_CODE.ForkeyStrBlankString);
				}
				else
				{
					// Starting after this key's own index means each duplicate pair is reported
					// once, on the earlier key; the comparison is case-sensitive.
					for (int i = foreignKey.ForeignKeyIndex + 1; i < foreignKey.Dbh.ForKeyCollection.Items.Count; i++)
					{
						ForeignKey currKey = (ForeignKey)foreignKey.Dbh.ForKeyCollection[i];
						if (!string.IsNullOrEmpty(currKey.Name) && string.Compare(foreignKey.Name, currKey.Name) == 0 && foreignKey.CreateInDb && currKey.CreateInDb)
						{
							results.AddError(StudioDllWrapper.MESSAGE_CODE.ForkeyStrDupKey);
							// One duplicate error is enough, so the scan stops at the first match.
							break;
						}
					}
				}
			}

			// Validate returns an empty result here, so Combine adds no errors.
			results.Combine(Validate(foreignKey.Name));

			return results;
		}

		public override ValidationResult Validate(object value)
		{
			return new ValidationResult();
		}
	}
}
