/*
 * Flags a data source whose key reference resolves to a Key that is not unique. A reference that
 * resolves to nothing gives an empty result.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Repositories.Tables;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.DataSources
{
    internal class DatasourcekeyValidationRule : ValidationRuleBase
    {
        #region Methods
        public override ValidationResult Validate(object value)
        {
            ValidationResult result = new ValidationResult();
            var key = (Key)new ComponentElementReference((ComplexIsn)value).ReferencedElement;
            if (key != null && !key.IsUnique)
            {
                result.AddError(StudioDllWrapper.MESSAGE_CODE.DataSourceKeyNonUniqueError);
            }
            return result;
        }
		public override ValidationResult CheckerValidate()
		{
            // The checker path takes the key from the data source's own key reference, so
            // DataElement must be a DataSourceDefinition.
            return Validate((this.DataElement as DataSourceDefinition).DataSourceKeyElementReference.ReferencedElementKey);
		}
        #endregion
    }
}
