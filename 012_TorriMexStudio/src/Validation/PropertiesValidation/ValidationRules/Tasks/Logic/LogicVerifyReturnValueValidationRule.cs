/*
 * Limits a verify operation's return value to a LOGICAL variable in DataViewAndLogic scope. The
 * checker also reports a missing value.
 */
using System.Collections.Generic;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Logic.Operation;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
  internal class LogicVerifyReturnValueValidationRule : VariableValidationRule
  {
    protected override VariableScope VariablesScope => VariableScope.DataViewAndLogic;

    protected override List<StorageAttributeType> AllowedStorageAttributeTypes() => new List<StorageAttributeType>()
    {
      StorageAttributeType.LOGICAL
    };

    public override ValidationResult CheckerValidate()
    {
      ValidationResult validationResult = new ValidationResult();

      var verifyOp = (this.DataElement as LogicVerifyOperation);
      // When the return value key's Isn is 0 while the verify has buttons, a missing-value error
      // is added. Otherwise the key, including Isn 0 with NoButtons, goes through the base
      // variable check.
      if (verifyOp.Verify.ReturnValue.ReferencedElementKey.Isn == 0 && verifyOp.Verify.Buttons != VerifyButtons.NoButtons)
      {
        validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabErrMissingVal);
      }
      else
      {
        validationResult.Combine(Validate(verifyOp.Verify.ReturnValue.ReferencedElementKey));
      }

      return validationResult;
    }
  }
}
