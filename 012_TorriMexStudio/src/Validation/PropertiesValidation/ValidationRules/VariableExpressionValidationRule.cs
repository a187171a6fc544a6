/*
 * Checks at checker time that an expression's result can be assigned to the variable it feeds. It
 * covers update and evaluate operations, ranges and data-view variable operations. ExpRTFResult
 * finds the target variable for each of these kinds and passes the expression's display row, an
 * RTF flag from the variable's model and its marshalled attribute to the native check. Ranges and
 * data-view variable operations also reject expressions that must run on the client.
 */
using System;
using System.Runtime.InteropServices;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Program;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
    internal class VariableExpressionValidationRule : ValidationRuleBase
    {
        /// <summary>
        /// Entering a value reports nothing, because the check runs only from CheckerValidate.
        /// </summary>
        public override ValidationResult Validate(object value)
        {
            return new ValidationResult();
        }

        public override ValidationResult CheckerValidate()
        {
            // A range keeps its expression in its own Expression reference, not in the property
            // list.
            if (this.DataElement is Program.Ranges.Range)
            {
                return ExpRTFResult(((Program.Ranges.Range)this.DataElement).Expression.ReferencedElementKey);
            }
            else
            {
                return ExpRTFResult(DataElement.PropList.GetPropertyExpression(PropType));
            }
        }

        protected ValidationResult ExpRTFResult(int expressionIsn)
        {
            ValidationResult validationResult = new ValidationResult();
            // The variable stays null for any other element kind, and then only an empty result is
            // returned.
            Fld variable = null;
            // Get variable by all sort of tasks
            if (this.DataElement is Program.Logic.Operation.LogicUpdateOperation)
            {
                variable = ((Program.Logic.Operation.LogicUpdateOperation)this.DataElement).MgVarVeeName.DefiningFld();
            }
            else if (this.DataElement is Program.Logic.Operation.LogicEvaluateOperation)
            {
                variable = ((Program.Logic.Operation.LogicEvaluateOperation)this.DataElement).Evaluate.ResultVee.DefiningFld();
            }
            else if (this.DataElement is Program.Ranges.Range)
            {
                variable = ((Program.Ranges.Range)this.DataElement).Variable.DefiningFld();
            }
            else if (this.DataElement is Program.DataView.Operation.DataViewVariableOperation)
            {
                variable = ((Program.DataView.Operation.DataViewVariableOperation)this.DataElement).Variable.Fld;
            }

            var expressionCollection = ((ITaskElement)this.DataElement).Task.ExpressionsCollection;
            // The native check takes the expression's display row, while ExpMustExecOnClient below
            // takes its Isn.
            var exprRow = expressionCollection.Isn2DisplayIdx(expressionIsn);
            // Isn 0 or less means no expression, so nothing is checked.
            if (expressionIsn > 0 && variable != null)
            {
                IntPtr errMsgPtr;
                int isRtfText = variable.PropList.ModelGuiInt.IsRtfText() ? 1 : 0;
                // we could support TaskVee from different tasks but result will be incorrect for non-task vee because it will be calculated via task defined in CheckElementParams

                StudioDllWrapper.MgAttrItem attrItem = new StudioDllWrapper.MgAttrItem();
                variable.GetMgAttr().ConvertToDllElement(ref attrItem);
                IntPtr attr_element = MarshalObject.MarshalStructure(attrItem);

                StudioDllWrapper.Instance.Validation.ChkExpRTFResult(expressionCollection.Handle,
                     exprRow,
                     isRtfText,
                     0, // not relevant in this check,
                     attr_element,
                     out errMsgPtr);

                StudioDllWrapper.MESSAGE_INFO status = (StudioDllWrapper.MESSAGE_INFO)(Marshal.PtrToStructure(errMsgPtr, typeof(StudioDllWrapper.MESSAGE_INFO)));
                // A failing native code replaces the result with that single error, and the
                // client-only check is then skipped.
                if (status.Code != StudioDllWrapper.MESSAGE_CODE.Sucsess)
                {
                    validationResult = new ValidationResult(CreateError(status.Code));
                }
                else if (this.DataElement is Program.DataView.Operation.DataViewVariableOperation ||
                         this.DataElement is Program.Ranges.Range)
                {
                    // Only ranges and data-view variable operations reject an expression that must
                    // run on the client. Update and evaluate operations accept one.
                    if (StudioDllWrapper.Instance.Validation.ExpMustExecOnClient(expressionCollection.Handle, expressionIsn))
                    {
                        validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.ChkErrClientOnlyExpNotAllowed);
                    }

                }
            }
            return validationResult;
        }
    }
}
