using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;


namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.DataView
{
    /// <summary>
    /// check validity of ShareMode at data view header
    /// </summary>
    class DataViewHeaderShareModeValidationRule : DataViewHeaderCheckDataBaseValidationRuleBase
    {
        public override ValidationResult CheckerValidate()
        {
            ValidationResult valRes = new ValidationResult();
            if (IsValidDataViewHeader)
            {
                //Iris #106058 XML and Share mode (use static member):0(ReadOnly):Access and shr: 87 (VIEW ONLY)
                if (DBDefinition.IsXmlSource && DbTab.Access == com.torrimex.util.Access.ReadOnly && DbTab.Share == com.torrimex.util.DbShare.ReadOnly)
                {
                    valRes.AddError(StudioDllWrapper.MESSAGE_CODE.ChkDbStrWrnShareMode);
                }

                //open mode exclusive and share mode Read and Write
                if (DbTab.Open == com.torrimex.util.DbOpen.Exclusive && DbTab.Share != com.torrimex.util.DbShare.ReadWrite)
                {
                    valRes.AddError(StudioDllWrapper.MESSAGE_CODE.DbtabErrShrCnflct);
                }
            }
            return valRes;
        }
    }
}
