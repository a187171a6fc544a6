/*
 * Sets the scope and storage types for the variable that receives a call's returned reference
 * name. The scope is DataViewAndLogic, and ALPHA and UNICODE are the allowed types.
 */
using System.Collections.Generic;
using com.torrimex.util;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
  internal class LogicCallOperationReturnedRefNameValidationRule : VariableValidationRule
  {
    protected override VariableScope VariablesScope => VariableScope.DataViewAndLogic;

    protected override List<StorageAttributeType> AllowedStorageAttributeTypes() => new List<StorageAttributeType>()
    {
      StorageAttributeType.ALPHA,
      StorageAttributeType.UNICODE
    };
  }
}
