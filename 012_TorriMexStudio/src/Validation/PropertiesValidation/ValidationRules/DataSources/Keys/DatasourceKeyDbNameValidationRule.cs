/*
 * For real indexes on SQL tables, requires a database name and rejects a name that a later real
 * key in the same table also uses. Keys of other tables or virtual keys are not checked.
 */
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Keys
{
	internal class DatasourceKeyDbNameValidationRule : ValidationRuleBase
	{
		public override ValidationResult CheckerValidate()
		{
			ValidationResult results = new ValidationResult();

			Key key = (Key)DataElement;
			if (key.Dbh.FmInfo.IsSQLTable && key.IndexType == DbhKeyIndexType.Real)
			{
				if (string.IsNullOrEmpty(key.DbName))
				{
					results.AddError(StudioDllWrapper.MESSAGE_CODE.KeytabStrEmptyDbname);
				}
				else
				{
					// Isn2Idx gives this key's position, and scanning only later keys reports a
					// clash once, on the earlier key; empty names on later keys are ignored.
					for (int i = key.Dbh.KeyCollection.Isn2Idx(key.Isn) + 1; i < key.Dbh.KeyCollection.Items.Count; i++)
					{
						Key currKey = (Key)key.Dbh.KeyCollection[i];
						if (!string.IsNullOrEmpty(currKey.DbName) && currKey.IndexType == DbhKeyIndexType.Real && string.Compare(key.DbName, currKey.DbName) == 0)
						{
							results.AddError(StudioDllWrapper.MESSAGE_CODE.KeytabStrDupDbidx);
							break;
						}
					}
				}
			}

			return results;
		}

		public override ValidationResult Validate(object value)
		{
			return new ValidationResult();
		}
	}
}
