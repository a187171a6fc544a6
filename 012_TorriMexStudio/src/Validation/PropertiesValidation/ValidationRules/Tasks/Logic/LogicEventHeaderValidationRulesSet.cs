/*
 * Builds the rule set for a logic event header. The header's trigger type picks exactly one
 * trigger-specific rule, keyed by a DataValidationId path into the header's Trigger data. The
 * control name is then limited to 30 characters and gets its own name rule. The choice is made
 * once, in the constructor.
 */
using TorriMex.Studio.Program.Logic.Header;
using com.torrimex.util;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation.DataValidation;
using TorriMex.Studio.Validation.PropertiesValidation.Tasks.Logic;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
  internal class LogicEventHeaderValidationRulesSet : LogicValidationRulesSet
  {
    public LogicEventHeaderValidationRulesSet(IValidatable propListContainer) : base(propListContainer)
    {
      // A trigger type with no case here gets no trigger rule. It still gets the two control-name
      // rules below.
      switch (((LogicEventHeader)propListContainer).Trigger.TriggerType)
      {
        case TriggerType.Expression:
          // These rules are not keyed by a PropType, so each is given the container as its
          // DataElement directly when it is created.
          AddValidationRule(new DataValidationId("Trigger.Expression.ReferencedElementKey"), new LogicEventTriggerExpressionValidationRule() { DataElement = PropertyListContainer });
          break;
        case TriggerType.RunTimeEvent:
          AddValidationRule(new DataValidationId("Trigger.TimerInterval"), new LogicTimerEventTriggerValidationRule() { DataElement = PropertyListContainer });
          break;
        case TriggerType.DotNet:
          AddValidationRule(new DataValidationId("Trigger.Var.ReferencedElementKey"), new LogicDotnetEventTriggerValidationRule() { DataElement = PropertyListContainer });
          break;
        case TriggerType.InternalEvent:
          AddValidationRule(new DataValidationId("Trigger.InternalEventCode"), new LogicInternalEventTriggerValidationRule() { DataElement = PropertyListContainer });
          break;
        case TriggerType.ErrorEvent:
          AddValidationRule(new DataValidationId("Trigger.ErrorType"), new LogicErrorEventTriggerValidationRule() { DataElement = PropertyListContainer });
          break;
        case TriggerType.UserEvent:
          AddValidationRule(new DataValidationId("Trigger.EventReference.ReferencedElementKey"), new LogicUserEventTriggerValidationRule() { DataElement = PropertyListContainer });
          break;
        case TriggerType.SystemEvent:
          AddValidationRule(new DataValidationId("Trigger.SystemKeyCombination"), new LogicSystemEventTriggerValidationRule() { DataElement = PropertyListContainer });
          break;
      }

      // Both rules are added under ControlName, the length limit first.
      AddValidationRule(PropType.ControlName, new TextLengthValidationRule(30));
      AddValidationRule(PropType.ControlName, new LogicControlNameValidationRule());
    }
  }
}
