/*
 * Reports a duplicated select operation. This is a select on the same field and link as a select
 * that appears earlier in the task's vee collection. Only the checker path does anything; Validate
 * always returns an empty result.
 */
using System;

using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Program.TaskItem;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.DataView
{
    class DataViewVariableOperationValidationRule : ValidationRuleBase
    {
        public override ValidationResult Validate(object value)
        {
            return new ValidationResult();// nothing to check
        }

        public override ValidationResult CheckerValidate()
        {
            ValidationResult valRes = new ValidationResult();

            // The type test comes first, so the cast and the duplicate scan run only for data view
            // variable operations in select mode.
            if (DataElement is DataViewVariableOperation && ((DataViewVariableOperation)DataElement).Variable.Vee.Mode == VeeMode.Select && IsSelectOperationDuplicated())
            {
                valRes.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrDupOpSecErr);
            }
            return valRes;
        }

        private bool IsSelectOperationDuplicated()
        {
            TaskLine currentTaskLine = DataElement as TaskLine;
            // The task line's flow object Isn identifies its vee in the task's collection.
            Vee currentVee = (Vee)DataElement.PropertiesViewModel.Task.veeCollection.ByIsn(currentTaskLine.Flw.ObjectIsn);
            // Only entries before this position are scanned, so the first of two duplicates passes
            // and the later one is reported.
            int location = DataElement.PropertiesViewModel.Task.veeCollection.Items.IndexOf(currentVee);

            // check for another select operation on same field in previous operations
            for (int i = 0; i < location; i++)
            {
                Vee vee = (Vee)DataElement.PropertiesViewModel.Task.veeCollection[i];
                // A match needs the select mode and the same field and link; the same field on
                // another link is allowed.
                if (vee.Mode == VeeMode.Select && currentVee.Fld == vee.Fld && currentVee.Link == vee.Link)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
