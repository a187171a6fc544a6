/*
 * Limits the success-indication variable of a data view header to data-view variables of boolean
 * or numeric type. The variable rule base applies both limits.
 */
using System.Collections.Generic;

using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.DataView
{
    class DataViewHeaderSuccessIndicationValidationRule : VariableValidationRule
    {
        protected override VariableScope VariablesScope
        {
            get
            {
                // Only variables defined in the data view qualify, not logic variables.
                return VariableScope.DataViewOnly;
            }
        }

        protected override List<StorageAttributeType> AllowedStorageAttributeTypes()
        {
            // A new list is built on every call.
            return new List<StorageAttributeType>() { StorageAttributeType.BOOLEAN, StorageAttributeType.NUMERIC };
        }
    }
}
