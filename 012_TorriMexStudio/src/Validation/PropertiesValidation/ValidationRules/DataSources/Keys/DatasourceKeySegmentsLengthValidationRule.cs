/*
 * For non-SQL tables, the total segment length may not exceed MaxKeyLen. A key of length 120
 * against a limit of 100 is flagged; SQL tables are not checked.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Keys
{
	internal class DatasourceKeySegmentsLengthValidationRule : ValidationRuleBase
	{
		public override ValidationResult CheckerValidate()
		{
			ValidationResult results = new ValidationResult();

			Key key = (Key)DataElement;
			if (!key.Dbh.FmInfo.IsSQLTable && key.SegmentsLength > key.Dbh.FmInfo.MaxKeyLen)
				results.AddError(StudioDllWrapper.MESSAGE_CODE.SegtabStrLong);

			return results;
		}

		public override ValidationResult Validate(object value)
		{
			return new ValidationResult();
		}
	}
}
