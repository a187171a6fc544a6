/*
 * Checks the destination-context setting of a raise-event operation; Validate always returns an
 * empty result. When the DestContextName expression converts to a positive integer, Wait must be
 * off. In that case a non-main task raising a user event must also reference an event whose key
 * has Parent 32768, or Parent 0 with a positive ComponentGlobalIsn.
 */
using System;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicRaiseEventDestContextNameValidationRule : ValidationRuleBase
    {
        private const int GlobalUserEventParent = 32768;

        public override ValidationResult CheckerValidate()
        {
            var validationResult = new ValidationResult();


            var raiseEvent = (LogicRaiseEventOperation)DataElement;
            TaskElementReference eventReference = raiseEvent.RaiseEvent.Trigger.EventReference;

            if (Convert.ToInt32(raiseEvent.PropList.GetPropertyExpression(PropType.DestContextName)) > 0)
            {
                if (raiseEvent.PropList.Wait)
                {
                    // With Wait on, only this error is reported; the user-event test runs only
                    // when Wait is off.
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ChkRsevntDestCtxWaitYesErr);
                }
                else
                {
                    if (!raiseEvent.Task.IsMainProgram && raiseEvent.TriggerType == TriggerType.USER_EVENT)
                    {
                        // A missing event reference fails as well; for example, a key with Parent
                        // 5 is rejected, while Parent 0 with ComponentGlobalIsn 3 passes.
                        if ((eventReference == null)
                            || !(eventReference.ReferencedElementKey.Parent == GlobalUserEventParent
                                 || (eventReference.ReferencedElementKey.Parent == 0 && eventReference.ReferencedElementKey.ComponentGlobalIsn > 0)))
                        {
                            validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ChkRsevntDestCtxUserEventErr);
                        }
                    }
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
