/*
 * Maps a selected column of one logic line or event to the validation ID of the field shown there,
 * with one helper class per line type. Each GetValidationID compares the column ID with fixed
 * numbers and, for some lines, also checks the trigger type or call mode. It returns either a
 * PropertyValidationId, naming a property type and whether it holds an expression, or a
 * DataValidationId, built from lambdas that walk from the line object down to the validated
 * member. Any column or mode not listed yields null. The helpers keep no state, and
 * ValidationIDLookupStrategy picks one by the line's runtime type.
 */
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.DataValidation;
using TorriMex.Studio.Validation.PropertiesValidation;
using Property = TorriMex.Studio.Property;


namespace ObneLio.HybridStudio.Navigation
{
    /// <summary>
    /// dataLine is not read here, so the result depends only on the column.
    /// </summary>
    class VerifyOperationNavigationHelper : IValidatableItemViewNavigationHelper
    {
        /// <summary>
        /// Column 14 gives the error-message display property as a plain value, and column 17 gives
        /// the message text as an expression. The two columns thus return different property types
        /// with opposite IsForExpression flags.
        /// </summary>
        public IValidationId GetValidationID(object dataLine, int columnID)
        {
            IValidationId validationID = null;
            if (columnID == 14)
            {
                validationID = new PropertyValidationId { PropType = Property.PropType.VER_DISPLAY_ERR_MSG, IsForExpression = false };
            }
            else if (columnID == 17)
            {
                validationID = new PropertyValidationId { PropType = Property.PropType.VER_MSG_TEXT, IsForExpression = true };
            }
            return validationID;
        }
    }

    /// <summary>
    /// Reads the call mode from the line, so the result depends on both the column and the mode.
    /// </summary>
    class CallOperationNavigationHelper : IValidatableItemViewNavigationHelper
    {
        public IValidationId GetValidationID(object dataLine, int columnID)
        {
            IValidationId validationId = null;

            // The as cast yields null for any other type, and the mode check below would then
            // throw. The lookup strategy only passes LogicCallOperation objects here.
            LogicCallOperation callOperation = dataLine as LogicCallOperation;
            // Column 17 names the call target. A program call points at the task ID property and a
            // web service call at the web service definition; other modes return null.
            if (columnID == 17)
            {
                if (callOperation.CallOperationMode == com.torrimex.util.CallOperationMode.nCALL_PROGRAM)
                {
                    validationId = new PropertyValidationId { PropType = Property.PropType.CALL_TASK_ID, IsForExpression = false };
                }
                else if (callOperation.CallOperationMode == com.torrimex.util.CallOperationMode.nCALL_WEBSERVICE)
                {
                    validationId = new PropertyValidationId { PropType = Property.PropType.OBJECT_WEB_SERVICE_DEFINITION, IsForExpression = false };
                }
            }
            return validationId;
        }
    }

    class UpdateOperationNavigationHelper : IValidatableItemViewNavigationHelper
    {
        /// <summary>
        /// Only column 31 is handled, and it is flagged as an expression.
        /// </summary>
        public IValidationId GetValidationID(object dataLine, int columnID)
        {
            IValidationId validationId = null;
            if (columnID == 31)
            {
                validationId = new PropertyValidationId
                {
                    PropType = Property.PropType.UPDATE_DB_EXPRESSION,
                    IsForExpression = true
                };
            }
            return validationId;
        }
    }

    class EvaluateOperationNavigationHelper : IValidatableItemViewNavigationHelper
    {
        /// <summary>
        /// Column 17 maps to the evaluated expression; any other column returns null.
        /// </summary>
        public IValidationId GetValidationID(object dataLine, int columnID)
        {
            IValidationId validationId = null;
            if (columnID == 17)
            {
                validationId = new PropertyValidationId
                {
                    PropType = Property.PropType.EVAL_EXPRESSION,
                    IsForExpression = true
                };
            }
            return validationId;
        }
    }

    class FunctionHeaderNavigationHelper : IValidatableItemViewNavigationHelper
    {
        /// <summary>
        /// Column 12 maps to the logic name, which is not an expression.
        /// </summary>
        public IValidationId GetValidationID(object dataLine, int columnID)
        {
            IValidationId validationId = null;
            if (columnID == 12)
            {
                validationId = new PropertyValidationId
                {
                    PropType = Property.PropType.LOGIC_NAME,
                    IsForExpression = false
                };
            }
            return validationId;
        }
    }

    /// <summary>
    /// Only column 12 is handled, and the trigger type decides which member the returned path ends
    /// at.
    /// </summary>
    class RaiseEventOperationNavigationHelper : IValidatableItemViewNavigationHelper
    {
        public IValidationId GetValidationID(object dataLine, int columnID)
        {
            IValidationId validationId = null;
            // The same precondition as in the call helper applies: a line of another type would
            // make the trigger check throw.
            LogicRaiseEventOperation raiseEventOperation = dataLine as LogicRaiseEventOperation;
            if (columnID == 12)
            {
                // Every branch builds the same path from the operation to its RaiseEvent and then
                // to its Trigger. Only the last step differs by trigger type: a keyboard trigger
                // ends at SystemKeyCombination, and a public one at Expression. Other trigger
                // types return null.
                if (raiseEventOperation.TriggerType == com.torrimex.util.TriggerType.KEYBOARD)
                {
                    // The lambdas run later, when the ID is resolved against a line. Each cast
                    // assumes the previous step returned the type it names.
                    validationId = new DataValidationId(
                        x => ((LogicRaiseEventOperation)x).RaiseEvent,
                        x => ((TorriMex.Studio.Program.RaiseEvent)x).Trigger,
                        x => ((TorriMex.Studio.Utils.TriggerClass)x).SystemKeyCombination);
                }
                else if (raiseEventOperation.TriggerType == com.torrimex.util.TriggerType.INTERNAL)
                {
                    validationId = new DataValidationId(
                        x => ((LogicRaiseEventOperation)x).RaiseEvent,
                        x => ((TorriMex.Studio.Program.RaiseEvent)x).Trigger,
                        x => ((TorriMex.Studio.Utils.TriggerClass)x).InternalEventCode);
                }
                else if (raiseEventOperation.TriggerType == com.torrimex.util.TriggerType.USER_EVENT)
                {
                    validationId = new DataValidationId(
                        x => ((LogicRaiseEventOperation)x).RaiseEvent,
                        x => ((TorriMex.Studio.Program.RaiseEvent)x).Trigger,
                        x => ((TorriMex.Studio.Utils.TriggerClass)x).EventReference);
                }
                else if (raiseEventOperation.TriggerType == com.torrimex.util.TriggerType.PUBLIC)
                {
                    validationId = new DataValidationId(
                        x => ((LogicRaiseEventOperation)x).RaiseEvent,
                        x => ((TorriMex.Studio.Program.RaiseEvent)x).Trigger,
                        x => ((TorriMex.Studio.Utils.TriggerClass)x).Expression);
                }
            }
            return validationId;
        }
    }

    /// <summary>
    /// Column 14 is the only column handled.
    /// </summary>
    class LogicControlHeaderNavigationHelper : IValidatableItemViewNavigationHelper
    {
        public IValidationId GetValidationID(object dataLine, int columnID)
        {
            IValidationId validationId = null;
            if (columnID == 14)
            {
                // The lambda casts its argument to LogicPrefixSuffixHeader, so the validated
                // object must be of that type when the ID is resolved.
                validationId = new DataValidationId(x => ((TorriMex.Studio.Program.Logic.Header.LogicPrefixSuffixHeader)x).HeaderLineSelectedType);
            }
            return validationId;
        }
    }

    class FormOperationNavigationHelper : IValidatableItemViewNavigationHelper
    {
        /// <summary>
        /// Shared by form input and form output lines. dataLine is not read, so both map column 17
        /// to the message text and column 31 to the caption, neither as an expression.
        /// </summary>
        public IValidationId GetValidationID(object dataLine, int columnID)
        {
            IValidationId validationId = null;
            if (columnID == 17)
            {
                validationId = new PropertyValidationId
                {
                    PropType = Property.PropType.FORM_DISPLAY_MSG_TEXT,
                    IsForExpression = false
                };
            }
            else if (columnID == 31)
            {
                validationId = new PropertyValidationId
                {
                    PropType = Property.PropType.FORM_DISPLAY_CAPTION,
                    IsForExpression = false
                };
            }
            return validationId;
        }
    }

    class UserEventNavigationHelper : IValidatableItemViewNavigationHelper
    {
        public IValidationId GetValidationID(object dataLine, int columnID)
        {
            IValidationId validationId = null;
            TorriMex.Studio.Program.UserEvents.UserEvent userEvent = dataLine as TorriMex.Studio.Program.UserEvents.UserEvent;
            // Column 13 depends on the trigger type and covers only keyboard and internal
            // triggers; other triggers return null there. Columns 14 and 12 ignore the trigger
            // type and always point at the trigger's Expression and TimerInterval.
            if (columnID == 13)
            {
                if (userEvent.TriggerType == com.torrimex.util.TriggerType.KEYBOARD)
                {
                    validationId = new DataValidationId(
                        x => ((TorriMex.Studio.Program.UserEvents.UserEvent)x).Trigger,
                        x => ((TorriMex.Studio.Utils.TriggerClass)x).SystemKeyCombination);
                }
                else if (userEvent.TriggerType == com.torrimex.util.TriggerType.INTERNAL)
                {
                    validationId = new DataValidationId(
                        x => ((TorriMex.Studio.Program.UserEvents.UserEvent)x).Trigger,
                        x => ((TorriMex.Studio.Utils.TriggerClass)x).InternalEventCode);
                }
            }
            else if (columnID == 14)
            {
                validationId = new DataValidationId(
                    x => ((TorriMex.Studio.Program.UserEvents.UserEvent)x).Trigger,
                    x => ((TorriMex.Studio.Utils.TriggerClass)x).Expression);

            }
            else if (columnID == 12)
            {
                validationId = new DataValidationId(
                    x => ((TorriMex.Studio.Program.UserEvents.UserEvent)x).Trigger,
                    x => ((TorriMex.Studio.Utils.TriggerClass)x).TimerInterval);

            }
            return validationId;
        }
    }

    class LogicEventHeaderNavigationHelper : IValidatableItemViewNavigationHelper
    {
        public IValidationId GetValidationID(object dataLine, int columnID)
        {
            IValidationId validationId = null;

            TorriMex.Studio.Program.Logic.Header.LogicEventHeader logicEventHeader = dataLine as TorriMex.Studio.Program.Logic.Header.LogicEventHeader;
            // Only column 13 is handled. The trigger type picks the TriggerClass member at the end
            // of the path, such as TimerInterval for a timer trigger or DNType for a DNET trigger.
            // Trigger types not listed return null.
            if (columnID == 13)
            {
                if (logicEventHeader.TriggerType == com.torrimex.util.TriggerType.KEYBOARD)
                {
                    // The path starts directly at the Trigger, without the RaiseEvent step that
                    // the raise-event helper needs.
                    validationId = new DataValidationId(
                        x => ((TorriMex.Studio.Program.Logic.Header.LogicEventHeader)x).Trigger,
                        x => ((TorriMex.Studio.Utils.TriggerClass)x).SystemKeyCombination);
                }
                else if (logicEventHeader.TriggerType == com.torrimex.util.TriggerType.INTERNAL)
                {
                    validationId = new DataValidationId(
                        x => ((TorriMex.Studio.Program.UserEvents.UserEvent)x).Trigger,
                        x => ((TorriMex.Studio.Utils.TriggerClass)x).InternalEventCode);
                }
                else if (logicEventHeader.TriggerType == com.torrimex.util.TriggerType.EXPRESSION)
                {
                    validationId = new DataValidationId(
                        x => ((TorriMex.Studio.Program.UserEvents.UserEvent)x).Trigger,
                        x => ((TorriMex.Studio.Utils.TriggerClass)x).Expression);
                }
                else if (logicEventHeader.TriggerType == com.torrimex.util.TriggerType.TIMER)
                {
                    validationId = new DataValidationId(
                        x => ((TorriMex.Studio.Program.UserEvents.UserEvent)x).Trigger,
                        x => ((TorriMex.Studio.Utils.TriggerClass)x).TimerInterval);
                }
                else if (logicEventHeader.TriggerType == com.torrimex.util.TriggerType.USER_EVENT)
                {
                    validationId = new DataValidationId(
                        x => ((TorriMex.Studio.Program.UserEvents.UserEvent)x).Trigger,
                        x => ((TorriMex.Studio.Utils.TriggerClass)x).EventReference);
                }
                else if (logicEventHeader.TriggerType == com.torrimex.util.TriggerType.ERROR)
                {
                    validationId = new DataValidationId(
                        x => ((TorriMex.Studio.Program.UserEvents.UserEvent)x).Trigger,
                        x => ((TorriMex.Studio.Utils.TriggerClass)x).ErrorType);
                }
                else if (logicEventHeader.TriggerType == com.torrimex.util.TriggerType.DNET)
                {
                    validationId = new DataValidationId(
                        x => ((TorriMex.Studio.Program.UserEvents.UserEvent)x).Trigger,
                        x => ((TorriMex.Studio.Utils.TriggerClass)x).DNType);
                }
                else if (logicEventHeader.TriggerType == com.torrimex.util.TriggerType.ACTION)
                {
                    // Not validatable item.
                    validationId = null;
                }
            }
            return validationId;
        }
    }

    /// <summary>
    /// Reads the invoke mode, just as the call helper reads the call mode.
    /// </summary>
    class InvokeOperationNavigationHelper : IValidatableItemViewNavigationHelper
    {
        public IValidationId GetValidationID(object dataLine, int columnID)
        {
            IValidationId validationId = null;

            LogicInvokeOperation invokeOperation = dataLine as LogicInvokeOperation;
            // Column 17 depends on the invoke mode. A database procedure points at the DB
            // expression and a user control at the control ID, both flagged as expressions; other
            // modes return null.
            if (columnID == 17)
            {
                if (invokeOperation.CallOperationMode == com.torrimex.util.CallOperationMode.nCALL_DB_PROC)
                {
                    validationId = new PropertyValidationId { PropType = Property.PropType.INVOKE_DB_EXPRESSION, IsForExpression = true };
                }
                else if (invokeOperation.CallOperationMode == com.torrimex.util.CallOperationMode.nINVOKE_USERCONTROL)
                {
                    validationId = new PropertyValidationId { PropType = Property.PropType.INVOKE_CONTROL_ID, IsForExpression = true };
                }

            }
            return validationId;
        }
    }
}
