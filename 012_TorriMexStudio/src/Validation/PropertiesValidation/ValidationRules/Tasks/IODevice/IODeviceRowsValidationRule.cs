/*
 * Checks that an I/O device's rows value lies between 0 and 9999. CheckerValidate reads Rows from
 * the device, and the error carries both bounds.
 */
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.IODevice
{
	class IODeviceRowsValidationRule : ValidationRuleBase
	{
		const int MIN_ROWS = 0;
		const int MAX_ROWS = 9999;

		public override ValidationResult Validate(object value)
		{
			ValidationResult validationResult = new ValidationResult();

			// The value must be a boxed long, because any other boxed type makes this cast throw.
			long rowsNumber = (long)value;
			if (rowsNumber < 0 || rowsNumber > 9999)
			{
				validationResult.AddError(CreateError(Bridge.StudioDllWrapper.MESSAGE_CODE.ErrorOutOfRange,new object[]{ MIN_ROWS, MAX_ROWS}));
				
			}
			return validationResult;
		}

		public override ValidationResult CheckerValidate()
		{
			return Validate(((Program.IODevices.IODevice)this.DataElement).Rows);
		}
	}

}
