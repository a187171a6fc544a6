/*
 * Base rule for properties that reference a variable by ReferencedKey. Validate resolves the key
 * to an MgVar in the element's task, then runs the scope, attribute and subclass checks in that
 * order, each only while no error has been found; for web-client tasks it also rejects variables
 * whose field is not exposed to the client. Subclasses tune it by overriding the attribute lists,
 * the scope and ExtraValidation. The protected fields are shared per-call state, overwritten by
 * each Validate call.
 */
using TorriMex.Studio.Bridge;
using System;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.DataView.Operation;
using TorriMex.Studio.Utils;
using TorriMex.Studio.DataSource;
using StudioDllWrapper = TorriMex.Studio.Bridge.StudioDllWrapper;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
    public class VariableValidationRule : ValidationRuleBase
    {
        protected ValidationResult validationResult;
        protected ReferencedKey referencedKey;
        protected Task task;
        /// <summary>
        /// Set by Validate from the resolved key; subclasses read it through MgVar.
        /// </summary>
        MgVar newVariable;

        /// <summary>
        /// Null means no allow-list; a list means the variable's attribute must be in it.
        /// </summary>
        virtual protected List<StorageAttributeType> AllowedStorageAttributeTypes()
        {
            return null;
        }

        /// <summary>
        /// Null means no deny-list; a list names attributes that are rejected.
        /// </summary>
        virtual protected List<StorageAttributeType> NotAllowedStorageAttributeTypes()
        {
            return null;
        }

        /// <summary>
        /// Defaults to All, which allows only variables of the current task.
        /// </summary>
        virtual protected VariableScope VariablesScope
        {
            get { return VariableScope.All; }
        }

        protected MgVar MgVar
        {
            get { return newVariable; }
        }

        /// <summary>
        /// Used only with DataViewOnly scope: true also rejects data-view variables that belong to
        /// ancestor tasks.
        /// </summary>
        virtual protected bool AllowVariablesFromCurrentTaskDataViewOnly
        {
            get
            {
                return false;
            }
        }

        public override ValidationResult CheckerValidate()
        {
            ValidationResult result = new ValidationResult();
            // A missing property list or value reports the same error as an invalid variable.
            if (DataElement.PropList == null || DataElement.PropList.GetPropertyValue((object)PropType) == null)
            {
                result.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrVar);
            }
            else
            {
                result.Combine(Validate(DataElement.PropList.GetPropertyValue((object)PropType)));
            }
            return result;
        }

        public override ValidationResult Validate(Object value)
        {
            validationResult = new ValidationResult();
            referencedKey = value as ReferencedKey;
            // Keys with an Isn of 0 or less mean no variable and pass with an empty result.
            if (referencedKey.Isn > 0)
            {
                // The element must be an ITaskElement, or the cast throws.
                task = ((ITaskElement)this.DataElement).Task;
                newVariable = this.task.CreateVariableReference(referencedKey);
                // Order matters: the attribute and extra checks read MgVar and run only while the
                // result is valid, so a scope error suppresses them.
                CheckValidScope();
                if (validationResult.IsValid == true)
                {
                    CheckAttributeValidation();
                }
                if (validationResult.IsValid == true)
                {
                    ExtraValidation();
                }
                // The web-client check runs even after earlier errors.
                if (this.task.IsTaskWebClient == true)
                {
                    Fld varFld = newVariable.DefiningFld();
                    if ((varFld != null) && (varFld.PropList != null) && (!varFld.PropList.ExposedToClient))
                    {
                        validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.StrErrCanNotAttachedToData);
                    }
                }
            }
            return validationResult;
        }

        virtual protected void CheckAttributeValidation()
        {
            List<StorageAttributeType> allowedStorageAttributeType = AllowedStorageAttributeTypes();
            List<StorageAttributeType> notAllowedStorageAttributeType = NotAllowedStorageAttributeTypes();

            // At most one error: the deny-list is tested only when the allow-list is absent or
            // accepts the attribute; both errors list the types joined with "or".
            if ((allowedStorageAttributeType != null) && (!allowedStorageAttributeType.Contains(MgVar.Attr)))
            {
                validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ErrorAllowedStorageType, GetTypesString(allowedStorageAttributeType, Conjunction.Or));
            }
            else if ((notAllowedStorageAttributeType != null) && (notAllowedStorageAttributeType.Contains(MgVar.Attr)))
            {
                validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ErrorNotAllowedStorageType, GetTypesString(notAllowedStorageAttributeType, Conjunction.Or));
            }            
        }

        protected void CheckValidScope()
        {
            // Parent selects the ancestor task that defines the variable; the checks below treat 0
            // as the current task.
            Task definingTask = task.GetAncestorTask(referencedKey.Parent);
            switch (this.VariablesScope)
            {
                case VariableScope.All:// Can't reference variables of ancestor tasks
                    if (referencedKey.Parent != 0)
                    {
                        validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrVar);
                    }
                    break;

                case VariableScope.DataViewOnly:// Can't reference variables outside its data view
                    // Example: a key found on a logic variable line is rejected, and one on a
                    // data-view line passes unless only the current task's data view is allowed
                    // and Parent is non-zero; lines of other kinds pass.
                    TaskLine definingTaskLine = definingTask.GetTaskLineByVeeIsn(referencedKey.Isn).taskLine;
                    if (definingTaskLine is DataViewVariableOperation)
                    {
                        if ((AllowVariablesFromCurrentTaskDataViewOnly == true) && (referencedKey.Parent != 0))
                        {
                            validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrVar);
                        }
                    }
                    else if (definingTaskLine is LogicVariableOperation)
                    {
                        validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrVar);
                    }
                    break;

                case VariableScope.DataViewAndLogic:// logic variables only from the same logic unit of the current task
                    // Elements that are not task lines skip this check.
                    if (DataElement is TaskLine)
                    {
                        definingTaskLine = definingTask.GetTaskLineByVeeIsn(referencedKey.Isn).taskLine;
                        if (definingTaskLine is LogicVariableOperation)
                        {
                            // Logic variables must come from the current task and share the
                            // element's BreakIsn; data-view variables pass at any level.
                            bool validScope = (referencedKey.Parent == 0) && ((DataElement as TaskLine).BreakIsn == definingTaskLine.BreakIsn);
                            if (validScope == false)
                            {
                                validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrVar);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hook for subclass checks that add to validationResult; it runs only when the scope and
        /// attribute checks passed.
        /// </summary>
        virtual protected void ExtraValidation()
        {
        }
    }
}
