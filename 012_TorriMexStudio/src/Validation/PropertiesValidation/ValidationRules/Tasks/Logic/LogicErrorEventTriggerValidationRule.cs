/*
 * Flags an error event trigger whose error classification is CLIENT, using the trigger resolved by
 * the base class. Validate never reports anything, so only the checker pass can fail.
 */
using common = com.torrimex.util;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
	internal class LogicErrorEventTriggerValidationRule : LogicEventTriggerValidationRuleBase
	{
		public override ValidationResult Validate(object value)
		{
			return new ValidationResult();
		}

		public override ValidationResult CheckerValidate()
		{
			ValidationResult validationResult = new ValidationResult();

			if (Trigger.ErrorType == common.ErrorClassific.CLIENT)
			{
				validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.BrktabStrErrNoTrigger);
			}
			return validationResult;
		}
	}
}
