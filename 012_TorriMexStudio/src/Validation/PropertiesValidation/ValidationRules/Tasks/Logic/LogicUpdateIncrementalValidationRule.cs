/*
 * Checks the Incremental setting of an update operation; Validate always returns an empty result.
 * Only when Incremental is on does CheckerValidate apply three independent tests, so up to three
 * errors can be reported. The variable must allow incremental update, a batch task is rejected
 * unless the environment is Japanese, and a non-interactive rich-client task is rejected.
 */
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class   LogicUpdateIncrementalValidationRule:ValidationRuleBase
    {
        public override ValidationResult CheckerValidate()
        {
            var validationResult = new ValidationResult();
            var logicUpdateOperation = (LogicUpdateOperation)(DataElement);
            if (logicUpdateOperation.PropList.Incremental)
            {
                if (!logicUpdateOperation.IsVariableAllowedForIncrementalUpdate())
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrErrITyp);

                }
                // Both conditions must hold, so a batch task in a Japanese environment passes.
                if (logicUpdateOperation.Task.IsTaskBatch && !Environment.StudioEnvironment.IsJapanese)
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.FlwtabStrErrIUpd);

                }
                if (logicUpdateOperation.Task.TskRichClientNonInteractive)
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ChkErrIncrUpdUnsupported);
                }
            }
            return validationResult;
        }

        public override ValidationResult Validate(object value)
        {
      
           return new ValidationResult(); 
        }
    }
}
