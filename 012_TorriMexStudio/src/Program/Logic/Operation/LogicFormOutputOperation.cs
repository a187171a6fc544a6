/*
 * Form-output task line: the counterpart of the input line. It creates a FormOutputOperation data
 * object for the task and the output-specific validation rule set. Everything else, including the
 * form type, comes from LogicFormOperation.
 */
using TorriMex.Studio.Validation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;
using System.ComponentModel;

namespace TorriMex.Studio.Program.Logic.Operation
{
    public class LogicFormOutputOperation : LogicFormOperation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LogicFormOutputOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn)
            : base(task, parentTaskLine, flw, headerIsn)
        { }

        #region TaskLineAbs members

        public override INotifyPropertyChanged CreateDataObject()
        {
            return new FormOutputOperation(Task);
        }

        public override ValidationRulesSet CreateValidationRulesSet()
        {
            return new LogicFormOutputOperationValidationRuleSet(this);
        }

        #endregion
    }
}
