/*
 * Checks the variable that an update operation writes to, reusing VariableValidationRule with the
 * DataViewAndLogic scope. CheckerValidate reports a missing variable, and otherwise hands the
 * variable key to Validate and merges its result. ExtraValidation adds checks for output-mode
 * variables. One with no field gets the missing-variable error. One bound to an XML data source
 * field must be under a view compound, be the node or parent-node id field, or be a key segment.
 */
using com.torrimex.util;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Property;
using System.Windows;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Repositories.Tables.XmlViews;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
    class LogicUpdateVariableValidationRule : VariableValidationRule
    {
     
        protected override VariableScope VariablesScope
        {
            get
            {
                return VariableScope.DataViewAndLogic;
            }
        }

        public override ValidationResult CheckerValidate()
        {
            var validationResult = new ValidationResult();

            var updateOperations = DataElement as LogicUpdateOperation;
            if (!updateOperations.MgVarVeeName.HasReferencedElement)
            {
                    validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrVar);
               
            }
            else
            {
                validationResult.Combine(Validate(updateOperations.MgVarVeeName.ReferencedElementKey));
            }

            return validationResult;
        }
      

        protected override void ExtraValidation()
        {
            if (referencedKey.Isn > 0)
            {
                // The key's Parent picks the ancestor task, and its Isn picks the task line in
                // that task.
                VariableOperationCommon variableOperation = ((LogicUpdateOperation)DataElement).Task.GetAncestorTask(referencedKey.Parent).GetTaskLineByVeeIsn(referencedKey.Isn);
                Vee vee = (Vee)variableOperation.taskLine.DataObject;
                // Only output-mode variables get these checks; other modes add nothing.
                if (vee.Mode == VeeMode.Output)
                {
                    Fld fld = variableOperation.Fld;
                    if (fld != null)
                    {
                        DataSourceDBH dbh = (DataSourceDBH)fld.Dbh;

                        //this LogicUpdateOperation is for a View, it has a database
                        if (dbh != null)
                        {
                            if (dbh.IsXMLSource)
                            {
                                // vee.Fld is reduced by one before it is compared with the two
                                // MetaTreeManager indexes, so a Fld of n matches index n - 1.
                                if (!fld.PropList.XsdUnderViewCompound &&
                                    vee.Fld - 1 != MetaTreeManager.NodeIdFieldIdx &&
                                    vee.Fld -1!= MetaTreeManager.ParentNodeIdFieldIdx)
                                {
                                    if (!fld.IsXMLKeySegmentUnderView()) //check the parent rel.field is keyelement
                                    {
                                        validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ChkDbhRcmndXml2);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // An output variable with no field gets the same error as a missing
                        // variable.
                        validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrVar);
                    }
                }
            }
        }
    }
}
