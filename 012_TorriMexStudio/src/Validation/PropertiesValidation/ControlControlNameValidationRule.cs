/*
 * Checks a control's name only when the control is a web client control; an empty or null name
 * always passes. Illegal characters are tested first, and the leading-digit test runs only if the
 * characters are legal, so at most one error is reported. For example, "1a" with legal characters
 * fails the first-character test. CheckerValidate adds nothing.
 */
using System;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation
{
	class ControlControlNameValidationRule :ValidationRuleBase
	{
		public override ValidationResult Validate(object value)
		{
			ValidationResult validationResult = new ValidationResult();

			if (((ControlData)DataElement).PropList.IsWebClientCtrl())
			{
				String controlName = (String)value;
				StudioDllWrapper.MESSAGE_CODE res = StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS;

				if (!string.IsNullOrEmpty(controlName))
				{
					if (!WebClientUtils.IsWebClientLegalControlChars(controlName))
					{
						res = StudioDllWrapper.MESSAGE_CODE.StrErrNameValidationIllegalChars;
					}

					if (res == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS && char.IsDigit(controlName[0]))
					{
						res = StudioDllWrapper.MESSAGE_CODE.StrErrNameValidationFirstChars;
					}

					if (res != StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS)
					{
						validationResult.AddError(res);
					}
				}
			}

			return validationResult;
		}

		public override ValidationResult CheckerValidate()
		{
			return new ValidationResult();
		}
	}
}
