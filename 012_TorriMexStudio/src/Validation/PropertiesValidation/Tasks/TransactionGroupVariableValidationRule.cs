/*
 * Applies the general variable rules to the variable chosen for a transaction group. It rejects
 * BLOB storage and requires that the variable belongs to a group header in the task's logic.
 */
using System.Collections.Generic;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;

namespace TorriMex.Studio.Validation.PropertiesValidation.Tasks
{
    internal class TransactionGroupVariableValidationRule : VariableValidationRule
    {


        protected override List<StorageAttributeType> NotAllowedStorageAttributeTypes()
        {
            return new List<StorageAttributeType>() { StorageAttributeType.BLOB };
        }

        /// <summary>
        /// Extra validation: task variable is from group header indeed.
        /// </summary>
        protected override void ExtraValidation()
        {
            // The task, the variable and the result all come from the base rule. A variable that
            // is not on a group header adds BrktabStrTransGroupErr to that result.
            if (!task.Logic.IsVariableOnGroupHeader(MgVar ))
                validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrTransGroupErr);
        }
    }
}
