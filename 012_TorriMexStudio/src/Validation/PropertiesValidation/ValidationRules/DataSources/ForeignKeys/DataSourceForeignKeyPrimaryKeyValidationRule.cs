/*
 * Checks the key that a foreign key points to. A missing key or a key with no table yields one
 * error and returns early. A table with no keys is reported as an invalid key. Otherwise, the
 * table key whose Isn matches the reference must be unique and must have the same segment count as
 * the foreign key.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources.ForeignKeys
{
	internal class DataSourceForeignKeyPrimaryKeyValidationRule : ValidationRuleBase
	{
		public override ValidationResult CheckerValidate()
		{
			ValidationResult results = new ValidationResult();

			ForeignKey key = (ForeignKey)DataElement;

			// The referenced element is cast to Key, so a non-key element fails the cast here
			// rather than producing a validation error.
			Key keyInfo = (Key)key.ForeignKeyElementReference.ReferencedElement;
			if (keyInfo == null)
			{
				results.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ForkeyStrInvalidKey));
				return results;
			}
			else if (keyInfo.Dbh == null)
			{
				results.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ForkeyTabStrBad));
				return results;
			}

			if (keyInfo.Dbh.KeyCollection.Items.Count == 0)
			{
				results.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ForkeyStrInvalidKey));
			}
			else
			{
				// The match is made by Isn. If no key in the referenced table has the key Isn held
				// by ForeignKeyElementReference, no error is added.
				for (int i = 0; i < keyInfo.Dbh.KeyCollection.Items.Count; i++)
				{
					Key currKey = (Key)keyInfo.Dbh.KeyCollection[i];
					if (key.ForeignKeyElementReference.ReferencedElementKey.Isn == currKey.Isn)
					{
						// Both checks run independently, so one matching key can produce two
						// errors.
						if (!currKey.IsUnique)
							results.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ForkeyStrReferredKeyUnique));
						if (key.SegmentCount != currKey.SegmentCount)
							results.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ForkeyStrSegCntMismatch));
					}
				}
			}

			// The base Validate returns an empty result, so this adds nothing.
			results.Combine(Validate(key.ForeignKeyElementReference.ReferencedElementKey));

			return results;
		}

		public override ValidationResult Validate(object value)
		{
			return new ValidationResult();
		}
	}
}
