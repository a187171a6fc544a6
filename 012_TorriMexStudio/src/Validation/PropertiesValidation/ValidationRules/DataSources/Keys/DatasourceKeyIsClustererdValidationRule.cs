/*
 * Allows only one clustered key per table by looking for another clustered key after this one. The
 * error goes on the earlier key, and scanning stops at the first match.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Keys
{
	internal class DatasourceKeyIsClustererdValidationRule : ValidationRuleBase
	{
		public override ValidationResult CheckerValidate()
		{
			ValidationResult results = new ValidationResult();

			Key currKey = (Key)DataElement;
			if (currKey.IsClustered)
			{
				for (int i = currKey.Dbh.KeyCollection.Isn2Idx(currKey.Isn) + 1; i < currKey.Dbh.KeyCollection.Items.Count; i++)
				{
					if (((Key)currKey.Dbh.KeyCollection[i]).IsClustered)
					{
						results.AddError(StudioDllWrapper.MESSAGE_CODE.KeytabStrMultiCluster);
						break;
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
