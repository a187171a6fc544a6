/*
 * Limits the I/O device variable to a data view variable with BLOB storage, which is the only type
 * on the base rule's allowed list.
 */
using common = com.torrimex.util;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.IODevice
{
    class IODeviceVarValidationRule : VariableValidationRule
    {
        protected override VariableScope VariablesScope
        {
            get { return VariableScope.DataViewOnly; }
        }

        protected override System.Collections.Generic.List<common.StorageAttributeType> AllowedStorageAttributeTypes()
        {
            return new System.Collections.Generic.List<common.StorageAttributeType>
            {
                common.StorageAttributeType.BLOB
            };
        }
    }
}
