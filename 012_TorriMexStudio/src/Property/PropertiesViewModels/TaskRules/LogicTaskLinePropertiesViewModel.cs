/*
 * Registers the strategies for a logic line in task logic, the widest set among the task line view
 * models. It covers flow, verify dialogs, error handling, form and I/O references, field model
 * choices, evaluation and update settings. These entries are added after the base constructor has
 * filled its own, so base keys stay unless assigned again. GetStorageType answers Init, RangeFrom
 * and RangeTo from the attribute of the variable on the line. For that, the line must be a
 * LogicVariableOperation whenever those three property types are asked for; every other property
 * type goes to the base implementation.
 */
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.TaskRules
{
    /// <summary>
    /// Handles the properties of logic line in task logic
    /// </summary>
    internal class LogicTaskLinePropertiesViewModel : TaskLinePropertiesViewModel
    {
        /// <summary>
        /// Kept here because the base class holds its copy of the line privately, and
        /// GetStorageType needs to cast it.
        /// </summary>
        private TaskLine taskLine;

        public LogicTaskLinePropertiesViewModel(TaskLine line) : base(line)
        {
            taskLine = line;

            strategies[PropType.LogicUnit]          = new TaskRulesLogicUnitStrategy(line);
            strategies[PropType.ExecuteOn]          = new TaskRulesExecuteOnStrategy(line);
            strategies[PropType.FunctionName]       = new TaskRulesFunctionNameStrategy(line);
            strategies[PropType.FlowMode]           = new TaskRulesFlwModeStrategy(line);
            strategies[PropType.FlowDirection]      = new TaskRulesFlowDirectionStrategy(line);
            // The Verify group configures the message shown by a verify line: default button,
            // title, buttons, return value, image, mode and error log appending.
            strategies[PropType.VerifyDefaultButton]= new TaskRulesVerifyDefaultButtonStrategy(line);
            strategies[PropType.VerifyTitle]        = new TaskRulesVerifyTitleStrategy(line);
            strategies[PropType.VerifyButtons]      = new TaskRulesVerifyButtonsStrategy(line);
            strategies[PropType.VerifyReturnValue]  = new TaskRulesVerifyReturnValueStrategy(line);
            strategies[PropType.VerifyImage]        = new TaskRulesVerifyImageStrategy(line);
            strategies[PropType.VerifyMode]         = new TaskRulesVerifyModeStrategy(line);
            strategies[PropType.VerifyErrorLogAppend]= new TaskRulesVerifyErrorLogAppendStrategy(line);
            strategies[PropType.ErrorDirective]     = new TaskRulesErrorDirectiveStrategy(line);
            strategies[PropType.ControlName]        = new TaskRulesControlNameStrategy(line);
            strategies[PropType.Scope]              = new TaskRulesScopeStrategy(line);
            strategies[PropType.Propagate]          = new TaskRulesPropagateStrategy(line);
            strategies[PropType.Trigger]            = new TaskRulesTriggerStrategy(line);
            strategies[PropType.ErrorMessage]       = new TaskRulesErrorMessageStrategy(line);
            strategies[PropType.Description]        = new TaskRulesDescriptionStrategy(line);
           
            // The form reference is resolved within the task that owns this line, so only that
            // task's forms are offered.
            strategies[PropType.Form]               = new TaskElementReferenceStrategy(line, PropType.Form, line.Task);
            // The I/O strategy, like the variable one, takes its PropType explicitly.
            strategies[PropType.Io]                 = new TaskRulesIoStrategy(line ,PropType.Io);
            strategies[PropType.Delimiter]          = new TaskRulesDelimiterStrategy(line);
            strategies[PropType.DelimitChar]        = new TaskRulesDelimitCharStrategy(line);
            
            strategies[PropType.Page]               = new TaskRulesPageStrategy(line);
            strategies[PropType.Parameters]         = new TaskRulesParameterStrategy(line);
            strategies[PropType.DestContextName]    = new TaskRulesRaiseEventDestContextNameStrategy(line);

            // The model property strategies come from the field strategies namespace and get the
            // logic line in place of a field.
            strategies[PropType.ModelBrowserTbl]    = new FieldModelBrowserTblStrategy(line);
            strategies[PropType.ModelBrowser]       = new FieldModelBrowserStrategy(line);
            strategies[PropType.ModelTextbase]      = new FieldModelTextBaseStrategy(line);
            strategies[PropType.ModelGuiInt]        = new FieldModelGuiIntStrategy(line);
            strategies[PropType.ModelGuiIntTbl]     = new FieldModelGuiIntTblStrategy(line);
            strategies[PropType.ModelGuiNi]         = new FieldModelGuiNiStrategy(line);
            strategies[PropType.ModelGuiNiTbl]      = new FieldModelGuiNiTblStrategy(line);
            strategies[PropType.ModelRichClient]    = new FieldModelRichClientStrategy(line);
            strategies[PropType.ModelRichClientTbl] = new FieldModelRichClientTblStrategy(line);
            strategies[PropType.Evaluate]           = new TaskRulesEvaluateStrategy(line);
            strategies[PropType.UpdateWith]         = new TaskRulesUpdateWithStrategy(line);
            strategies[PropType.Incremental]        = new TaskRulesIncrementalStrategy(line);
        }

        /// <summary>
        /// Init, RangeFrom and RangeTo take the storage type of the variable they apply to rather
        /// than a fixed one.
        /// </summary>
        public override char GetStorageType(PropType propType)
        {
            switch (propType)
            {
                case PropType.Init:
                case PropType.RangeFrom:
                case PropType.RangeTo:
                    // Casts the line to LogicVariableOperation, which throws for any other line
                    // type, then narrows the variable's selected attribute value to a char.
                    return (char)((LogicVariableOperation)taskLine).Variable.AttributeSelectedValue;
            }
            return base.GetStorageType(propType);
        }
    }
}
