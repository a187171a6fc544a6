/*
 * Validates the trigger expression of logic event headers, user events and raise-event operations.
 * It reuses the native compatibility check from ExpressionAttributeValidationRule, with a fixed
 * expected storage type per element kind. CheckerValidate also reports a missing expression. For
 * headers and user events it asks the native layer whether the expression calls a program, before
 * running the type check.
 */
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.Tasks.Logic
{
    internal class LogicEventTriggerExpressionValidationRule : ExpressionAttributeValidationRule
    {
        public override ValidationResult Validate(object value)
        {
            // The value may be the whole trigger, and then only its expression Isn is checked.
            if (value is TriggerClass)
            {
                value = ((TriggerClass)value).Expression.ReferencedElementKey;
            }
            // Headers and user events expect storage type 'B', and raise-event operations expect
            // 'A'. No .NET type is sent in either case.
            if (DataElement is LogicEventHeader || DataElement is UserEvent)
            {
                return ExpCompatible((int)value, 'B', null);
            }
            else if (DataElement is LogicRaiseEventOperation)
            {
                return ExpCompatible((int)value, 'A', null);
            }
            // Any other element kind gets null rather than an empty result, so callers must handle
            // null.
            return null;
        }

        public override ValidationResult CheckerValidate()
        {
            ValidationResult validationResult = new ValidationResult();
            // A raise-event operation with no expression reports BrktabStrErrEventMissingExp and
            // skips the type check.
            if (DataElement is LogicRaiseEventOperation)
            {
                LogicRaiseEventOperation raiseOperation = DataElement as LogicRaiseEventOperation;
                if (!raiseOperation.RaiseEvent.Trigger.Expression.HasReferencedElement)
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrEventMissingExp);
                }
                else
                {
                    validationResult.Combine(Validate(raiseOperation.RaiseEvent.Trigger.Expression.ReferencedElementKey));
                }
            }
            else if (DataElement is LogicEventHeader || DataElement is UserEvent)
            {
                DataElementReference exprReference = null;
                if (DataElement is LogicEventHeader)
                {
                    exprReference = ((LogicEventHeader)DataElement).Trigger.Expression;
                }
                else if (DataElement is UserEvent)
                {
                    exprReference = ((UserEvent)DataElement).Trigger.Expression;
                }
                if (exprReference != null)
                {
                    if (!exprReference.HasReferencedElement)
                    {
                        validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrNoTrigger);
                    }
                    else
                    {
                        // A true answer from CheckCallProgram adds ExptabErrCallprogNotAppear. The
                        // type check still runs, so both errors can be reported together.
                        if (StudioDllWrapper.Instance.Validation.CheckCallProgram(exprReference.ReferencedElementKey))
                        {
                            validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ExptabErrCallprogNotAppear);
                        }
                        validationResult.Combine(Validate(exprReference.ReferencedElementKey));
                    }
                }
            }

            return validationResult;
        }
    }
}
