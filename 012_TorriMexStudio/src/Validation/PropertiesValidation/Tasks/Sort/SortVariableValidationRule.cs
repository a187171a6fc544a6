/*
 * Applies the general variable rules to a sort variable and adds one restriction: the variable's
 * storage type may not be BLOB.
 */
using System.Collections.Generic;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;

namespace TorriMex.Studio.Validation.PropertiesValidation.Tasks.Sort
{
    /// <summary>
    /// Validation rule for the sort variable
    /// </summary>
    internal class SortVariableValidationRule : VariableValidationRule
    {
        /// <summary>
        /// BLOB is the only storage type added to the base rule's exclusions.
        /// </summary>
        protected override List<StorageAttributeType> NotAllowedStorageAttributeTypes()
        {
            return new List<StorageAttributeType>() { StorageAttributeType.BLOB };

        }
    }
}
