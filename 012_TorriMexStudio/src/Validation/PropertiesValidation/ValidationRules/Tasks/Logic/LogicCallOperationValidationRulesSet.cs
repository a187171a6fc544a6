/*
 * Builds the call operation rule set from the common logic rule set. It adds one rule each for the
 * program, form, returned reference name and return value properties.
 */
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
  internal class LogicCallOperationValidationRulesSet : LogicValidationRulesSet
  {
    public LogicCallOperationValidationRulesSet(IValidatable propListContainer) : base(propListContainer)
    {
      AddValidationRule(PropType.PrgtskNum, new LogicCallOperationProgramPropertyValidationRule());
      AddValidationRule(PropType.Form, new LogicCallOperationDisplayFormValidationRule());
      AddValidationRule(PropType.ReturnedRefName, new LogicCallOperationReturnedRefNameValidationRule());
      AddValidationRule(PropType.ReturnValue, new LogicCallOperationReturnValueValidationRule());
    }
  }
}
