/*
 * Validates the name of a browser form control. It checks the length, the quote character, a
 * leading digit and uniqueness among the parent form's controls. Each check returns right away, so
 * at most one error is reported.
 */
using System;
using System.Text.RegularExpressions;
using TorriMex.Studio.Program.Forms.BrowserForm;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Form
{
    class BrowserControlNameValidationRule : ValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {
            ValidationResult valRes = new ValidationResult();
            // The value must be a string; longer than MaxStringLength.Name reports the actual
            // length and the limit.
            if (((String)value).Length > MaxStringLength.Name)
            {
                valRes.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.ErrorStringIsTooLong, ((String)value).Length, MaxStringLength.Name));
                return valRes;
            }
            // A double quote anywhere in the name is an illegal character.
            if (value.ToString().Contains("\""))
            {
                valRes.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.DitdefStrErrIllegalChar, null));
                return valRes;
            }
            // A name starting with a digit reports the same illegal-character error.
            if (Regex.IsMatch(value.ToString(), @"^\d"))
            {
                valRes.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.DitdefStrErrIllegalChar, null));
                return valRes;
            }
            BrowserFormData Task = (BrowserFormData)DataElement;
            foreach (ControlData cd in Task.controlData.ParentForm.ControlsDataMEM.DataElementCollection.Items)
            {
                // Names are compared after trimming and without case under the current culture, so
                // "Btn " and "btn" clash. Other controls with empty names are ignored.
                if (Task.Isn != cd.Isn) //Ignore itself
                    if ((cd.Name.Trim().Equals(value.ToString().Trim(), StringComparison.CurrentCultureIgnoreCase)) && cd.Name != "")//Axes 124569 - Empty name is permitted
                    {
                        valRes.AddError(new ValidationError(StudioDllWrapper.MESSAGE_CODE.DitdefStrErrNames));
                        return valRes;
                    }
            }
            return valRes;
        }

        public override ValidationResult CheckerValidate()
        {
            return Validate(((BrowserFormData)DataElement).Name);
        }
    }
}
