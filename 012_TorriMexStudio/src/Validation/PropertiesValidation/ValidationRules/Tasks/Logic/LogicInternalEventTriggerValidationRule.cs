/*
 * Checks an internal-event trigger; Validate always returns an empty result, and all work happens
 * in CheckerValidate. That method stores the trigger, the event's category details and a fresh
 * result in fields. It reports a missing event or else runs MatchMaskType, which compares the
 * event's mask with the task type. Then, for an event header that names a control, it runs
 * CheckEventCompatible, which finds that control on the task's display forms and rejects events
 * the control does not support.
 */
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.DisplayForms;
using TorriMex.Studio.Program.UserEvents;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicInternalEventTriggerValidationRule : LogicEventTriggerValidationRuleBase
    {
        /// <summary>
        /// Bit values tested against the event's Categories; either bit being set turns on the
        /// task-type check even outside the new toolkit.
        /// </summary>
        private const int DispApplicationCategory = 2;
        private const int ObsoleteCategory = 256;

        /// <summary>
        /// These three fields are overwritten by every CheckerValidate call and read by the private
        /// helpers, so the helpers see only the current call's values.
        /// </summary>
        TriggerClass trigger;
        private ValidationResult validationResult;
        private ItemCategoryAttribute itemAtt;

        public override ValidationResult Validate(object value)
        {
            return new ValidationResult();
        }
      
        public override ValidationResult CheckerValidate()
        {
            validationResult = new ValidationResult();
            trigger = Trigger;

            var eventValue = trigger.InternalEventCode;
            // The details are fetched before the test for no event, so MatchMaskType can read itemAtt. The
            // call takes eventValue by ref, so it may change the local copy, while the trigger
            // keeps its own code.
            itemAtt = ItemCategoryAttribute.GetItemCategoryDetails(ref eventValue);

            // The test reads the trigger's own code, not eventValue, which the call above may have
            // changed.
            if (trigger.InternalEventCode == Events.None)
            {
                validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrNoTrigger);
            }
            else
            {
                MatchMaskType();
            }

            // This runs even when no event is set; with Events.None none of the event tests in
            // CheckEventCompatible match, so it adds nothing.
            if (DataElement is LogicEventHeader && !string.IsNullOrEmpty(((LogicEventHeader)DataElement).PropList.ControlName))
            {
                CheckEventCompatible();
            }
           
            return validationResult;
        }

        private void MatchMaskType()
        {
            //Task type according to data or logic event
            Program.Task task = null;
            bool isMatch = true;

            // The task comes from the properties view model when a property list exists, and
            // otherwise from a user event.
            if (DataElement.PropList != null)
            {
                task = DataElement.PropertiesViewModel.Task;
            }
            else if (DataElement is Program.UserEvents.UserEvent)
            {
                task = ((Program.UserEvents.UserEvent)DataElement).Task;
            }
          
            // For example, Categories 258 has both bits set and Categories 3 has the bit of value
            // 2, so either runs the check; with Categories 1 and the old toolkit the check is
            // skipped and no mask error is added.
            if (StudioEnvironment.EnvironmentItem.IsNewToolkit || (itemAtt.Categories & DispApplicationCategory) != 0 || (itemAtt.Categories & ObsoleteCategory) != 0)
            {
                switch (task.TaskHeader.TaskType)
                {
                    case TaskFlow.Batch:
                    case TaskFlow.Online:

                        // Batch and online tasks reject application-only events unless the task is
                        // the main program; task types not listed here keep isMatch true.
                        if (!task.IsMainProgram && (itemAtt.Mask).HasFlag(ItemMasks.ONLY_IN_APPLICATION))
                        {
                            isMatch = false;
                        }
                        break;
                    case TaskFlow.RichClient:
                        if ((itemAtt.Mask).HasFlag(ItemMasks.NOT_DISPLAY_RICH))
                        {
                            isMatch = false;
                        }
                        break;
                    case TaskFlow.WebOnline:
                        if ((itemAtt.Mask).HasFlag(ItemMasks.NOT_DISPLAY_WEB))
                        {
                            isMatch = false;
                        }
                        break;
                }
            }
         
            if (!isMatch)
            {
                validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ChkErrEventNotAllowed);
            }
          
        }

        private void CheckEventCompatible()
        {
            var control = GetControl();
            if (control != null)
            {
                if (trigger.InternalEventCode == Events.BeginDrag && !control.PropList.IsPropertyExistsInModel(PropType.AllowDragging))
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.DitdefErrNotAllowDrag);
                    // Returning here skips the button test, so a control gets at most one error
                    // from this method.
                    return;
                }
                else if (trigger.InternalEventCode == Events.BeginDrop && !control.PropList.IsPropertyExistsInModel(PropType.AllowDropping))
                {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.DitdefErrNotAllowDrop);
                    return;
                }
                if (control.IsButton)
                {
                    if (trigger.InternalEventCode == Events.Button || trigger.InternalEventCode == Events.CtrlHit)
                    {
                        validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.DitdefStrErrPushHandler);
                    }
                }
            }
        }

        /// <summary>
        /// Searches the display forms and their children in collection order. Returns the first
        /// control whose Name equals the header's ControlName under case-sensitive string equality,
        /// or null when none matches.
        /// </summary>
        private ControlData GetControl()
        {
            Program.Task task = trigger.Task;
            string triggerControlName = ((LogicEventHeader)DataElement).PropList.ControlName;
            foreach (DisplayForm form in task.DisplayForms.DataElementCollection)
            {
                foreach (ControlData item in form.Children)
                {
                    if (item.Name == triggerControlName)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

    }
}
