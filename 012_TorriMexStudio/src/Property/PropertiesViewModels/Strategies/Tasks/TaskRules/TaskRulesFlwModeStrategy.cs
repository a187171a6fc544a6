/*
 * Decides whether a task rule line shows its flow-mode property and which enum values its editor
 * offers. Visibility uses the same exclusions as flow direction: header rows, logic-unit models
 * and EXIT begin blocks. The break rule differs: level C counts only for LastChange in online or
 * rich-client tasks, while level E form events count in any task. The offered values are the Val
 * of each item in ExpectedOptions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    partial class TaskRulesFlwModeStrategy : IPropertyVisible, IPropertyEnumSubset
    {
        private TaskLine taskLine;

        public TaskRulesFlwModeStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool result = false;
            if (!taskLine.IsRowHeader && !taskLine.PropList.ModelType.IsTaskRuleLogicUnit())
            {
                TriggerType triggerType = TriggerType.TrgUnknown;
                if (taskLine.Break.Trigger != null)
                {
                    triggerType = taskLine.Break.Trigger.TriggerType;
                }
                bool isRecordMainLevelInRCTask = taskLine.Task.IsTaskRichClient && taskLine.Break.IsRecordMainLevel;
                result = !(taskLine.Flw.IsOprBeginBlock && ((LogicBeginBlockOperation) taskLine).Mode == BlockTypes.EXIT) &&
                       (isRecordMainLevelInRCTask || ShowModeForBrk(taskLine.Break.Level, taskLine.Break.Type, triggerType));
            }
            return result;
        }

        private bool ShowModeForBrk(BrkLevel brkLevel, BrkType brkType, TriggerType triggerType)
        {
            // && binds tighter than ||, so the task-kind test guards only the level C branch. For
            // example, a task that is neither online nor rich client, at level E with break type
            // FormEvent and a CONTROL_EVENT trigger, still returns true.
            return ((taskLine.Task.IsTaskOnLine || taskLine.Task.IsTaskRichClient) &&
                    brkLevel == BrkLevel.C && brkType == BrkType.LastChange) ||
                   (brkLevel == BrkLevel.E && brkType == BrkType.FormEvent &&
                    (
                     triggerType == TriggerType.FORM_EVENT ||
                     triggerType == TriggerType.INTERNAL_EVENT ||
                     triggerType == TriggerType.CONTROL_EVENT ||
                     triggerType == TriggerType.DOT_NET_EVENT));
        }

        public IList GetEnumSubset()
        {
            // Each call builds a new list from the current ExpectedOptions, with every Val cast to
            // object.
            return ExpectedOptions.Select(n => n.Val).Cast<object>().ToList();
        }
    }
}
