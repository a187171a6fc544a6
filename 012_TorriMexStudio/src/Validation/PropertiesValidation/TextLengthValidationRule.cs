/*
 * Rejects a string longer than the limit given at construction; a length equal to the limit
 * passes. For a limit of 10, an 11-character value yields an error with 11 and 10 as parameters.
 * CheckerValidate always succeeds.
 */
using System;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Validation.PropertiesValidation
{
	class TextLengthValidationRule : ValidationRuleBase
	{
		private int maxLength;

		public TextLengthValidationRule(int maxLength)
		{
			this.maxLength = maxLength;
		}

		public override ValidationResult Validate(object value)
		{
			ValidationResult validationResult = new ValidationResult();

			if (((String)value).Length > maxLength)
			{
				validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorStringIsTooLong, ((String)value).Length, maxLength));
			}

			return validationResult;
		}

		public override ValidationResult CheckerValidate()
		{
			return new ValidationResult();
		}
	}
}
