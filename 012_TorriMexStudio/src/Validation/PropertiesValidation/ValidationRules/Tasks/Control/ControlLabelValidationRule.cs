/*
 * Validates the comma-separated list of option keys on a non-checkbox control. The list fails when
 * empty with no source table, when two entries match after trimming and lowering case, when an
 * entry is empty with no source table, when a numeric control has an entry that does not parse, or
 * when an entry holds an unescaped minus sign. Each failure returns at once with a single error.
 */
using System.Linq;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Control
{
    internal class ControlLabelValidationRule : ValidationRuleBase
    {
        #region Overrides of ValidationRuleBase

        public override ValidationResult Validate(object value)
        {
            ValidationResult validationResult = new ValidationResult();
            var ctrl = DataElement as ControlData;
            if (!EnumsExtention.IsCheckBox(ctrl.PropList.ModelType))
            {
                var keys = value.ToString();
                if (string.IsNullOrEmpty(keys) && ctrl.PropList.SourceTable == null)
                {
                    validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.RbStrNoRng, null));
                    return validationResult;
                }
                var splitKeys = keys.Split(',');
                //check for duplicat keys
                if (splitKeys.ToList().GroupBy(x => x.ToLower().Trim()).Where(x => x.Count() > 1).Select(x => x.Key).Count() > 0)
                {
                    validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.RbStrDupRng, null));
                    return validationResult;
                }
                foreach (var key in splitKeys)
                {
                    if (string.IsNullOrEmpty(key) && ctrl.PropList.SourceTable == null)
                    {
                        validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.RbStrBadRng, null));
                        return validationResult;
                    }
                    if(ctrl.PropList.Attribute.IsTypeOfNumeric()&& !string.IsNullOrEmpty(key))
                    {
                        try
                        {
                            // Only the leading backslash is stripped, so "\-5" parses as -5; any
                            // parse failure becomes StrErrRngNotMatchAttribute.
                            double.Parse(key.Trim().StartsWith("\\-") ? key.Trim().Substring(1, key.Trim().Length - 1) : key.Trim());
                        }
                        catch
                        {
                            validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.StrErrRngNotMatchAttribute, null));
                            return validationResult;
                        }
                    }

                    // Escaped minus signs are masked first, so "\-5" passes while "1-5" fails with
                    // RbStrBadRng.
                    if (key.Replace("\\-", "*").Contains('-'))
                    {
                        validationResult.AddError(CreateError(StudioDllWrapper.MESSAGE_CODE.RbStrBadRng, null));
                        return validationResult;
                    }
                }
            }
            return validationResult;
        }

        public override ValidationResult CheckerValidate()
        {
            return Validate(DataElement.PropList.Label);
        }

        #endregion
    }
}
