/*
 * A key needs at least one segment. Non-SQL tables also cap the count at MaxKeySegments, so with a
 * cap of 3, a key of 4 segments is an error. SQL tables have no cap here.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.Keys
{
	internal class DatasourceKeySegmentCountValidationRule : ValidationRuleBase
	{
		public override ValidationResult CheckerValidate()
		{
			ValidationResult results = new ValidationResult();

			Key key = (Key)DataElement;
			if (key.SegmentCount == 0)
				results.AddError(StudioDllWrapper.MESSAGE_CODE.KeytabStrNoSegs);
			else if (!key.Dbh.FmInfo.IsSQLTable && key.SegmentCount > key.Dbh.FmInfo.MaxKeySegments)
				results.AddError(StudioDllWrapper.MESSAGE_CODE.DbhtabStrSegCnt);

			return results;
		}

		public override ValidationResult Validate(object value)
		{
			return new ValidationResult();
		}
	}
}
