/*
 * Decides whether a task rule line shows its flow-direction property. Header rows and logic-unit
 * models never show it, and neither do begin-block lines in EXIT mode. The remaining lines show it
 * either at the main record level of a rich-client task or when their break level, break type and
 * trigger pass ShowDirForBrk.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
    public class TaskRulesFlowDirectionStrategy : IPropertyVisible
    {
        private TaskLine taskLine;

        public TaskRulesFlowDirectionStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool result = false;
            if (!taskLine.IsRowHeader && !taskLine.PropList.ModelType.IsTaskRuleLogicUnit())
            {
                // A break with no trigger counts as TrgUnknown, which matches none of the event
                // trigger types tested below.
                TriggerType triggerType = TriggerType.TrgUnknown;
                if (taskLine.Break.Trigger != null)
                {
                    triggerType = taskLine.Break.Trigger.TriggerType;
                }

                bool isRecordMainLevelInRCTask = taskLine.Task.IsTaskRichClient && taskLine.Break.IsRecordMainLevel;
                // The cast to LogicBeginBlockOperation runs only after IsOprBeginBlock is true,
                // because && stops early.
                result = !(taskLine.Flw.IsOprBeginBlock && ((LogicBeginBlockOperation) taskLine).Mode == BlockTypes.EXIT) &&
                       (isRecordMainLevelInRCTask || ShowDirForBrk(taskLine.Break.Level, taskLine.Break.Type, triggerType));

                 
            }
            return result;
        }

        private bool ShowDirForBrk(BrkLevel brkLevel, BrkType brkType, TriggerType triggerType)
        {
            // Only online tasks and interactive rich-client tasks can pass. For example, an online
            // task at level C with break type Fill returns true, while the same break in a task
            // that is neither returns false.
            if (taskLine.Task.IsTaskOnLine || taskLine.Task.TskRichClientInteractive)
            {
                if (brkLevel == BrkLevel.C && 
                    (brkType == BrkType.LastChange || 
                     brkType == BrkType.EveryChange || 
                     brkType == BrkType.Fill))
                {
                    return true;
                }

                // At level E only FormEvent breaks qualify, and then only for form, internal,
                // control or .NET triggers.
                if (brkLevel == BrkLevel.E && brkType == BrkType.FormEvent)
                {
                    return triggerType == TriggerType.FORM_EVENT || 
                           triggerType == TriggerType.INTERNAL_EVENT ||
                           triggerType == TriggerType.CONTROL_EVENT || 
                           triggerType == TriggerType.DOT_NET_EVENT;
                }
                return false;
            }
            return false;
        }
    }
}
