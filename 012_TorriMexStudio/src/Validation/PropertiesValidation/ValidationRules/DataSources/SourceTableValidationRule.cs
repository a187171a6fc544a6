/*
 * Rejects a data-source reference that resolves to an inner data source by adding
 * PrivateJSONDataSourceError; a reference that resolves to nothing passes.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources
{
    public class SourceTableValidationRule : ValidationRuleBase
    {
        #region Methods
        public override ValidationResult Validate(object value)
        {
            ValidationResult validationResult = new ValidationResult();
            // The value must be a ComplexIsn, and a resolved element that is not a
            // DataSourceDefinition makes the direct cast throw InvalidCastException.
            DataSourceDefinition dataSource = (DataSourceDefinition)(new ComponentElementReference((ComplexIsn)value).ReferencedElement);
            if (dataSource != null && dataSource.IsInnerDataSource)
            {
                validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.PrivateJSONDataSourceError);
            }
            return validationResult;
        }
		public override ValidationResult CheckerValidate()
		{
            return Validate((this.DataElement as DataSourceDefinition).DataSourceKeyElementReference.ReferencedElementKey);
		}
        #endregion
    }
}
