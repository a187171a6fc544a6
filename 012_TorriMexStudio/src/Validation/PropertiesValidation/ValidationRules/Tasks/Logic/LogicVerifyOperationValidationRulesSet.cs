/*
 * Builds the verify operation rule set. The return value gets its own rule. Text, title and
 * message description are each limited to 260 characters.
 */
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
  internal class LogicVerifyOperationValidationRulesSet : LogicValidationRulesSet
  {
    public LogicVerifyOperationValidationRulesSet(IValidatable propertyListContainer) : base(propertyListContainer)
    {
      AddValidationRule(PropType.VerifyReturnValue, new LogicVerifyReturnValueValidationRule());
      AddValidationRule(PropType.Text, new TextLengthValidationRule(260));
      AddValidationRule(PropType.VerifyTitle, new TextLengthValidationRule(260));
      // The message description has no PropType key, so it is picked out with a selector and the
      // rule gets the container as DataElement directly.
      AddValidationRule(x => ((LogicVerifyOperation)x).MessageDesc, new TextLengthValidationRule(260) { DataElement = PropertyListContainer });
    }
  }
}
