/*
 * A foreign key with no segments is an error, and the code chosen depends on CreateInDb:
 * must-segment when it is false and the segment-table code when it is true.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.ForeignKeys
{
	internal class DataSourceForeignKeySegmentCountValidationRule : ValidationRuleBase
	{
		public override ValidationResult CheckerValidate()
		{
			ValidationResult results = new ValidationResult();

			ForeignKey foreignKey = (ForeignKey)DataElement;
			if (foreignKey.SegmentCount == 0)
			{
				if (!foreignKey.CreateInDb)
					results.AddError(StudioDllWrapper.MESSAGE_CODE.ForkeyStrMustSegment);
				else
					results.AddError(StudioDllWrapper.MESSAGE_CODE.ForkeySegtabStrBad);
			}
			// Validate returns an empty result, so this adds nothing.
			results.Combine(Validate(foreignKey.SegmentCount));

			return results;
		}

		public override ValidationResult Validate(object value)
		{
			return new ValidationResult();
		}
	}
}
