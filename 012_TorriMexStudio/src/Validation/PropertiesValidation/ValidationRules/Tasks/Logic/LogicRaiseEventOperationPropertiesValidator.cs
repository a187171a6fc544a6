/*
 * Builds the rule set for a raise-event operation. It picks one trigger rule from the raised
 * event's trigger type, keyed by a path under RaiseEvent.Trigger. Expression and Parameter
 * triggers share the expression rule, and System, Internal and User events each get their own.
 * Other trigger types get no trigger rule. The destination context name rule is always added.
 */
using com.torrimex.util;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation.DataValidation;
using TorriMex.Studio.Validation.PropertiesValidation.Tasks.Logic;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
  internal class LogicRaiseEventOperationPropertiesValidator : LogicValidationRulesSet
  {
    public LogicRaiseEventOperationPropertiesValidator(IValidatable propListContainer) : base(propListContainer)
    {
      // The choice is made once, from the trigger type at construction time.
      switch (((LogicRaiseEventOperation)propListContainer).RaiseEvent.Trigger.TriggerType)
      {
        case TriggerType.Expression:
        case TriggerType.Parameter:
          // Rules keyed by a data path get the container as DataElement explicitly, as in the
          // other cases.
          AddValidationRule(new Studio.Validation.DataValidation.DataValidationId("RaiseEvent.Trigger.Expression.ReferencedElementKey"), new LogicEventTriggerExpressionValidationRule() { DataElement = PropertyListContainer });
          break;
        case TriggerType.SystemEvent:
          AddValidationRule(new Studio.Validation.DataValidation.DataValidationId("RaiseEvent.Trigger.SystemKeyCombination"), new LogicSystemEventTriggerValidationRule() { DataElement = PropertyListContainer });
          break;
        case TriggerType.InternalEvent:
          AddValidationRule(new Studio.Validation.DataValidation.DataValidationId("RaiseEvent.Trigger.InternalEventCode"), new LogicInternalEventTriggerValidationRule() { DataElement = PropertyListContainer });
          break;
        case TriggerType.UserEvent:
          AddValidationRule(new Studio.Validation.DataValidation.DataValidationId("RaiseEvent.Trigger.EventReference.ReferencedElementKey"), new LogicUserEventTriggerValidationRule() { DataElement = PropertyListContainer });
          break;
      }

      AddValidationRule(PropType.DestContextName, new LogicRaiseEventDestContextNameValidationRule(), true);
    }
  }
}
