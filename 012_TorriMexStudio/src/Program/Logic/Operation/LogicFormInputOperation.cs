/*
 * Form-input task line: supplies a FormInputOperation data object tied to the task and the
 * input-specific validation rule set. The form type, property model, factory and operation type
 * all come from LogicFormOperation.
 */
using TorriMex.Studio.Validation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;
using System.ComponentModel;

namespace TorriMex.Studio.Program.Logic.Operation
{
    public class LogicFormInputOperation : LogicFormOperation
    {
        public LogicFormInputOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn)
        { }

        

        #region TaskLineAbs members

        public override INotifyPropertyChanged CreateDataObject()
        {
            return new FormInputOperation(Task);
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new LogicFormInputOperationValidationRuleSet(this);
        }

        #endregion
    }
}
