/*
 * Checks where a logic variable operation is placed. It is valid only under a break at function,
 * handler, record-main-compatible or variable-change level. Validate always returns an empty
 * result, so this runs only as a checker rule.
 */
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Program.Logic.Operation;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
  internal class LogicVariableOperationValidationRule : ValidationRuleBase
  {
    private TorriMex.Studio.Program.Break Break => ((LogicVariableOperation)DataElement).GetParentBreak;

    private bool IsValidBreak => Break.IsFunctionLevel || Break.IsHandlerLevel || Break.IsRecordMainCompatibleLevel || Break.IsVariableChangeLevel;

    private bool IsLogicVariableOperation => DataElement is LogicVariableOperation;

    public override ValidationResult Validate(object value) => new ValidationResult();

    public override ValidationResult CheckerValidate()
    {
      ValidationResult validationResult = new ValidationResult();

      // The type test comes first, so the cast inside Break is only read for variable operations.
      if (IsLogicVariableOperation && !IsValidBreak)
        validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.BrktabErrSelopInControlhand);

      return validationResult;
    }
  }
}
