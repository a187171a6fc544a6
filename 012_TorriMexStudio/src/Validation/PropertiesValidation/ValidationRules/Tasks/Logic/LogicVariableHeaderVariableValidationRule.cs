/*
 * Narrows the current-task variable rule for variable headers: NotAllowedStorageAttributeTypes
 * returns a new list on each call, and UNICODE is its only entry.
 */
using System.Collections.Generic;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Tables.XmlViews;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicVariableHeaderVariableValidationRule : VariableFromCurrentTaskValidationRule
    {
        protected override List<StorageAttributeType> NotAllowedStorageAttributeTypes()
        {
            return new List<StorageAttributeType>() {StorageAttributeType.UNICODE };
        }
    }
}
