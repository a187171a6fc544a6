/*
 * Common base for logic rule sets. It passes the container and a fixed true flag to
 * ValidationRulesSet.
 */
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
  internal class LogicValidationRulesSet : ValidationRulesSet
  {
    public LogicValidationRulesSet(IValidatable propListContainer) : base(propListContainer, true) { }
  }
}
