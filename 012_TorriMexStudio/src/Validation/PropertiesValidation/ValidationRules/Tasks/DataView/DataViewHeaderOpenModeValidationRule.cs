using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.DataView
{
    /// <summary>
    /// check validity of OpenMode at data view header
    /// </summary>
    class DataViewHeaderOpenModeValidationRule : DataViewHeaderCheckDataBaseValidationRuleBase
    {
        public override ValidationResult CheckerValidate()
        {
            ValidationResult valRes = new ValidationResult();

            // Checks run only on a valid header, so DBDefinition and DbTab are present.
            if (IsValidDataViewHeader)
            {
                //Iris #106058 XML and ISAM on open mode : There's no closing transaction, so if opened as exclusive it can't be opened again by another client
                if (FMInfo.IsIsamTable || DBDefinition.IsXmlSource)
                {
                    if (DbTab.Open == com.torrimex.util.DbOpen.Exclusive)
                    {
                        valRes.AddError(StudioDllWrapper.MESSAGE_CODE.DbtabErrOpenModeCnflct);
                    }
                }
            }
            return valRes;
        }
    }
}
