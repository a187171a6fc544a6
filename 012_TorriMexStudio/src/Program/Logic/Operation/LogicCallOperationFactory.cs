/*
 * Tells the property grid where each property of a call operation reads and writes its data, as
 * dotted property paths that start at the line's CallModeObject. A property with a
 * ValuePropertyName binds to a plain value, and one with an ExpressionPropertyName binds to an
 * expression reference. A property with both can be set either way. The map is filled once, in the
 * constructor, after the base factory has been built.
 */
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.Logic.Operation
{
    internal class LogicCallOperationFactory : TaskLinePropertyFactory
    {
        public LogicCallOperationFactory(LogicCallOperation line) : base(line)
        {
            // This runs after the base constructor, so it relies on the inherited
            // propertyDescriptions collection already existing. Assigning by key replaces any
            // description already stored for the same PropType.
            InitPropertyDescriptions();
        }

        void InitPropertyDescriptions()
        {
            // The program, lock, sync-data, destination frame, retain-focus, wait and
            // remote-program properties get both paths. For the YNExp objects, the value path ends
            // in TrueFalse and the expression path points at the Expression of that same object.
            propertyDescriptions[PropType.PrgtskNum] =
                new PropertyDescription() {ValuePropertyName = "CallModeObject.ProgramIsn.ReferencedElementKey",
                                           ExpressionPropertyName = "CallModeObject.CalledItemExpression.ReferencedElementKey"};
            // Parameters bind to the whole argument list, not to a single reference.
            propertyDescriptions[PropType.Parameters] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.ArgumentList" };
            propertyDescriptions[PropType.ReturnValue] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.Result.ReferencedElementKey" };
            propertyDescriptions[PropType.Form] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.DisplayForm.ReferencedElementKey" };
            propertyDescriptions[PropType.Lock] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.LockYNExp.TrueFalse",
                                            ExpressionPropertyName = "CallModeObject.LockYNExp.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.SyncData] =
                new PropertyDescription() {  ValuePropertyName = "CallModeObject.SynchronizeDataYNExp.TrueFalse",
                                             ExpressionPropertyName = "CallModeObject.SynchronizeDataYNExp.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.DestinationFrame] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.DestinationFrameName",
                                            ExpressionPropertyName ="CallModeObject.DestinationFrameExpression.ReferencedElementKey" };
            propertyDescriptions[PropType.ReturnedRefName] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.ReturnedContextId.ReferencedElementKey" };
            propertyDescriptions[PropType.RetainFocus] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.RetainFocusYNExp.TrueFalse",
                                            ExpressionPropertyName = "CallModeObject.RetainFocusYNExp.Expression.ReferencedElementKey" };

            
            // The cabinet file name, priority and public program name have only an expression
            // path, so no plain value is bound for them.
            propertyDescriptions[PropType.CabinetFilename] =
                    new PropertyDescription()
                    {
                        ExpressionPropertyName = "CallModeObject.CabinetNameExpression.ReferencedElementKey"
                    };
            // The service, result file and the return, reason and message codes bind only to
            // values, with no expression alternative.
            propertyDescriptions[PropType.Service] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.ServiceName" };
            propertyDescriptions[PropType.Wait] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.WaitYNExp.TrueFalse",
                                            ExpressionPropertyName = "CallModeObject.WaitYNExp.Expression.ReferencedElementKey" };
            propertyDescriptions[PropType.ResultFile] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.ResultFile" };
            propertyDescriptions[PropType.ReturnCode] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.ReturnCode.ReferencedElementKey" };
            propertyDescriptions[PropType.ReasonCode] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.ReasonCode.ReferencedElementKey" };
            propertyDescriptions[PropType.MessageId] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.MessageId.ReferencedElementKey" };
            propertyDescriptions[PropType.Priority] = new PropertyDescription(){ExpressionPropertyName = "CallModeObject.PriorityExpression.ReferencedElementKey"};
            propertyDescriptions[PropType.ProgName] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.RemoteProgram",
                                            ExpressionPropertyName = "CallModeObject.RemoteProgramExpression.ReferencedElementKey" };
            propertyDescriptions[PropType.PublicProgName] =
                new PropertyDescription() { ExpressionPropertyName = "CallModeObject.PublicNameExpression.ReferencedElementKey"};
            propertyDescriptions[PropType.SubtaskId] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.SubTaskDisplayIndex"};
            // The destination sub-form name and destination sub-form properties both bind to the
            // same DestinationSubForm value, so both always show the same value.
            propertyDescriptions[PropType.DestSubformName] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.DestinationSubForm" };
            propertyDescriptions[PropType.DestSubform] =
                new PropertyDescription() { ValuePropertyName = "CallModeObject.DestinationSubForm" };
        }
    }
}
