/*
 * Validates form names for web client forms only. The characters must be legal, and the first
 * character must not be a digit. Only one error is reported, and the checker path always passes.
 */
using System;
using System.Linq;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Form
{
    class FormFormNameValidationRule : ValidationRuleBase
    {
        public override ValidationResult Validate(object value)//Task #121727 - Web client Form Validation implementation - after checking all validations, form name needs rest of validations (illegal chars check)
        {
            ValidationResult valRes = new ValidationResult();
            // Forms that are not web client forms get an empty result.
            if (((FormData)DataElement).PropList.IsWebClientForm())
            {
                string value1 = (string)value;
                StudioDllWrapper.MESSAGE_CODE validationResult = StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS;

                if (!WebClientUtils.IsWebClientLegalFormChars(value1))
                    validationResult = StudioDllWrapper.MESSAGE_CODE.StrErrFormNameValidationIllegalChars;

                // The digit test runs only if the characters passed, so an illegal name with a
                // leading digit reports just the illegal-characters error.
                if ((validationResult == StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS) && !string.IsNullOrEmpty(value1) && (Char.IsDigit(value1.ElementAt(0))))
                    validationResult = StudioDllWrapper.MESSAGE_CODE.StrErrFormNameValidationFirstChar;

                if (validationResult != StudioDllWrapper.MESSAGE_CODE.CODE_SUCCESS)
                    valRes.AddError(validationResult);
            }
            return valRes;
        }

        public override ValidationResult CheckerValidate()
        {
            // The checker pass adds nothing for this property.
            return new ValidationResult();
        }
    }
}
