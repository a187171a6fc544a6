/*
 * Drives the property grid for a call or invoke task line. A view model registers one strategy
 * object per property type, and each strategy answers the grid's questions about its property:
 * whether it is shown, whether it is editable, and which converter or editor to use. The answers
 * come from the line's current call mode object. Visibility rules mostly split the call modes
 * (subtask, program, by expression, by name, remote) from the invoke modes (web service, lite web
 * service, COM, .NET, OS command, UDP). Several read-only rules share one test: a call to a
 * subtask, program, expression or name that targets a destination subform locks the property.
 * Strategies built on CallOperationStrategyBase keep the mode object captured at construction. The
 * plain IPropertyVisible strategies cast the line again on every query.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules.CallOperation
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Controls;
    using com.torrimex.util;
    using TorriMex.Studio.DataElement;
    using TorriMex.Studio.Program;
    using TorriMex.Studio.Program.Arguments;
    using TorriMex.Studio.Program.Forms;
    using TorriMex.Studio.Program.Logic.Operation;
    using TorriMex.Studio.Program.Logic.Operation.Call;
    using TorriMex.Studio.Properties;
    using TorriMex.Studio.Program.TaskItem;
    using TorriMex.Studio.Project;
    using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
    using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Control;
    using TorriMex.Studio.Property.PropertiesViewModels.TaskRules;
    using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
    using UITypeEditor = System.Drawing.Design.UITypeEditor;

    /// <summary>
    /// Maps every property a call or invoke line exposes to the strategy that governs it. The base
    /// constructor runs first, so assigning by key replaces anything it may already have stored for
    /// the same property.
    /// </summary>
    internal class CallOperationPropertiesViewModel : LogicTaskLinePropertiesViewModel
    {
        public CallOperationPropertiesViewModel(TaskLine line)
            : base(line)
        {
            // Strategies built on shared base types (display form, repository, file, variable,
            // subtask) take the PropType as a constructor argument. The rest either need no
            // property key or name it themselves, as the service strategy does in its editor.
            strategies[PropType.Parameters] = new CallOperationParametersStrategy(line);
            strategies[PropType.PrgtskNum] = new CallOperationPrgtskNumStrategy(line, PropType.PrgtskNum);
            strategies[PropType.CabinetFilename] = new CallOperationCabinetFilenameStrategy(line);
            strategies[PropType.Service] = new CallOperationServiceStrategy(line);
            strategies[PropType.ProgName] = new CallOperationProgNameStrategy(line);
            strategies[PropType.ReturnValue] = new CallOperationReturnValueStrategy(line, PropType.ReturnValue);
            strategies[PropType.Form] = new CallOperationFormStrategy(line, PropType.Form);
            strategies[PropType.Lock] = new CallOperationLockStrategy(line);
            strategies[PropType.SyncData] = new CallOperationSyncDataStrategy(line);
            strategies[PropType.Wait] = new CallOperationWaitStrategy(line);
            strategies[PropType.DestinationFrame] = new CallOperationDestinationFrameStrategy(line);
            strategies[PropType.ResultFile] = new CallOperationResultFileStrategy(line, PropType.ResultFile);
            strategies[PropType.ReturnCode] = new CallOperationReturnCodeStrategy(line, PropType.ReturnCode);
            strategies[PropType.ReasonCode] = new CallOperationReasonCodeStrategy(line, PropType.ReasonCode);
            strategies[PropType.MessageId] = new CallOperationMessageIdStrategy(line, PropType.MessageId);
            strategies[PropType.Priority] = new CallOperationPriorityStrategy(line);
            strategies[PropType.ReturnedRefName] = new CallOperationReturnedRefNameStrategy(line, PropType.ReturnedRefName);
            strategies[PropType.PublicProgName] = new CallOperationPublicProgNameStrategy(line);
            strategies[PropType.SubtaskId] = new CallOperationSubtaskIdStrategy(line, PropType.SubtaskId);
            strategies[PropType.DestSubform] = new CallOperationDestSubformStrategy(line);
            strategies[PropType.RetainFocus] = new CallOperationRetainFocusStrategy(line);
            strategies[PropType.DestSubformName] = new CallOperationDestSubformNameStrategy(line, PropType.DestSubformName);
            strategies[PropType.FlowDirection] = new CallOperationFlowDirectionStrategy(line);
            // From here on, several strategies (UDP, COM, XSD, OS command, .NET, convention) cast
            // the line to LogicInvokeOperation inside each query. They assume the line is of that
            // type, and a cast failure throws at query time rather than at construction.
            strategies[PropType.Udp] = new CallOperationUDPStrategy(line);
            strategies[PropType.ComOption] = new CallOperationComOptionStrategy(line);
            strategies[PropType.ComElement] = new CallOperationComElementStrategy(line);
            strategies[PropType.Inputxsd] = new CallOperationInputXSDStrategy(line);
            strategies[PropType.Outputxsd] = new CallOperationOutputXSDStrategy(line);
            strategies[PropType.OsCommand] = new CallOperationOsCommandStrategy(line);
            strategies[PropType.DotnetSnippet] = new CallOperationDotNetCodeStrategy(line);
            strategies[PropType.Convention] = new CallOperationConventionStrategy(line);
            strategies[PropType.Show] = new CallOperationShowStrategy(line);
            strategies[PropType.ExecuteOn] = new CallOperationExecuteOnStrategy(line);
            strategies[PropType.UdpType] = new CallOperationUdpTypeStrategy(line);
            strategies[PropType.ComValue] = new CallOperationComValueStrategy(line);
            strategies[PropType.Headers] = new CallOperationHeadersStrategy(line, PropType.Headers);
            strategies[PropType.ErrorDesc] = new CallOperationErrorDescriptionStrategy(line, PropType.ErrorDesc);
            strategies[PropType.ComReturnValue] = new CallOperationComReturnValueStrategy(line, PropType.ComReturnValue);
            strategies[PropType.WebServiceOperation] = new CallOperationWebServiceOperationStrategy(line);
        }
    }

    /// <summary>
    /// Exposes the form a call shows: hidden for remote calls, and locked for rich-client tasks or
    /// when a sub-program call targets a destination subform.
    /// </summary>
    internal class CallOperationFormStrategy : DisplayFormStrategy, IPropertyVisible, IPropertyReadOnly, IPropertyDisplay
    {
        /// <summary>
        /// Typed reference to the line, used to reach its call mode object and its task.
        /// </summary>
        private TaskLine taskLine;

        public CallOperationFormStrategy(TaskLine taskLine, PropType propertyType)
            : base(taskLine, propertyType, taskLine.Task)
        {
            this.taskLine = taskLine;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // A remote call has no form to choose, so the property is hidden. Every other mode
            // keeps it visible, whatever default the caller passes.
            if (((LogicCallOperation)taskLine).CallModeObject.IsCallRemote())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the task is rich-client, or when a subtask, program, expression or
        /// name call has a non-empty DestinationSubForm. Otherwise it returns false. Example: a
        /// program call with an empty DestinationSubForm in a task that is not rich-client gives
        /// false, so the field is editable.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            var callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
            bool isReadOnly = true;
            bool isRichClient = taskLine.Task.IsTaskRichClient;
            // Same destination-subform test used by the lock, retain-focus, sync-data,
            // returned-name and return-value strategies. A subform target locks this property.
            if ((callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallByName()) &&
                    !string.IsNullOrEmpty(callModeObject.DestinationSubForm))
            {
                isReadOnly = true;
            }
            else
            {
                isReadOnly = false;
            }

            // Applied last so that it overrides the subform result: in a rich-client task the form
            // can never be edited.
            if (isRichClient)
            {
                isReadOnly = true;
            }

            return isReadOnly;
        }

        TypeConverter IPropertyDisplay.GetConverter()
        {
            // The converter lists the data elements of the task's display forms, so the grid shows
            // form references rather than raw values.
            return new DataElementReferenceDisplayConverter(task.DisplayForms.DataElementCollection);
        }
    }

    /// <summary>
    /// Controls whether the lock flag of a call can be edited. It is never hidden by this strategy,
    /// only made read-only.
    /// </summary>
    internal class CallOperationLockStrategy : CallOperationStrategyBase, IPropertyReadOnly
    {
        public CallOperationLockStrategy(TaskLine taskLine)
            : base(taskLine)
        {
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Starts read-only, and only the else-if branch can make it editable. Example: a
            // program call from a task that is not the main program, with two arguments and no
            // destination subform, gives false (editable). The same call in the main program stays
            // read-only.
            bool isReadOnly = true;
            if ((callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallByName()) &&
                    !string.IsNullOrEmpty(callModeObject.DestinationSubForm))
            {
                isReadOnly = true;
            }
            else if (!taskLine.Task.IsMainProgram && (callModeObject.IsCallSubtask() || callModeObject.ArgumentList.Count > 0 || !callModeObject.Result.IsKeyEmpty))
            {
                isReadOnly = false;
            }

            return isReadOnly;
        }
    }

    /// <summary>
    /// Hides the message id variable for subtask, program, expression and name calls. Remote calls
    /// and every invoke mode keep it visible.
    /// </summary>
    internal class CallOperationMessageIdStrategy : TaskRulesMgVarStrategy, IPropertyVisible
    {
        public CallOperationMessageIdStrategy(TaskLine taskLine, PropType propType)
            : base(taskLine, propType)
        {
        }

        /// <summary>
        /// Overrides the visibility of the variable base strategy and reads the mode object fresh
        /// from the line on every call.
        /// </summary>
        public override bool IsVisible(bool defaultVisibility)
        {
            var callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
            if (callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() ||
                callModeObject.IsCallByExpression() || callModeObject.IsCallByName())
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Governs the argument list of a call or invoke line: its visibility, the editor that opens
    /// for it, how it is displayed, and when it is locked.
    /// </summary>
    internal class CallOperationParametersStrategy : CallOperationStrategyBase, IPropertyVisible, IPropertyUIEditor, IPropertyDisplay, IPropertyReadOnly
    {
        public CallOperationParametersStrategy(TaskLine taskLine)
            : base(taskLine)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // OS command invocations take no parameter list here, so the property is hidden for
            // them only.
            if (callModeObject.IsInvokeOsCommand())
            {
                return false;
            }

            return true;
        }

        UITypeEditor IPropertyUIEditor.GetEditor()
        {
            // Web service, lite web service, COM and .NET invocations edit their parameters
            // through the zoom editor over the line's property list. Every other mode uses the
            // arguments dialog below.
            if (callModeObject.IsInvokeWebS() || callModeObject.IsInvokeWebSLite() || callModeObject.IsInvokeCOM() || callModeObject.IsInvokeDotNet())
            {
                return new ZoomOldParameterUIEditor(list, taskLine, PropType.Parameters, taskLine.Task.LogicHandle);
            }

            // Stays null when the line is not a LogicCallOperation. The arguments editor then
            // receives null dialog data.
            ArgumentsDialogData argDlgData = null;
            if (taskLine is LogicCallOperation)
            {
                argDlgData = ((LogicCallOperation)taskLine).CallModeObject.GetArgumentsDialogData();
            }

            return new ArgumentsUIEditor(argDlgData, taskLine);
        }

        TypeConverter IPropertyDisplay.GetConverter()
        {
            return new ArgumentsDisplayConverter();
        }

        /// <summary>
        /// Only two modes can lock the parameters. A lite web service call is read-only until
        /// ServiceName is set, and a .NET invocation until Description is set. Every other mode
        /// returns false.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            var readOnly = false;
            CallOperationModeObject callOperationModeObject = ((LogicCallOperation)taskLine).CallModeObject;
            if (callOperationModeObject.IsInvokeWebSLite())
            {
                // The cast relies on IsInvokeWebSLite implying that the mode object is an
                // InvokeWebSLiteOperation; the .NET branch relies on the same for
                // InvokeDotNetOperation. A mismatch would throw InvalidCastException.
                readOnly = string.IsNullOrEmpty(((InvokeWebSLiteOperation)callOperationModeObject).ServiceName);
            }
            else if (callOperationModeObject.IsInvokeDotNet())
            {
                readOnly = string.IsNullOrEmpty(((InvokeDotNetOperation)callOperationModeObject).Description);
            }

            return readOnly;
        }
    }

    /// <summary>
    /// Handles the program number property as a repository reference to programs. Its meaning
    /// depends on the mode: a by-expression call holds an expression, and the other visible modes
    /// hold a data value.
    /// </summary>
    internal class CallOperationPrgtskNumStrategy : RepositoryStrategy, IPropertyVisible, IPropertyHasExpression, IPropertyHasData, IPropertyDisplay, IPropertyUIEditor
    {
        /// <summary>
        /// Stays null when the line is not a LogicCallOperation. The queries below dereference it
        /// without a check.
        /// </summary>
        private CallOperationModeObject callModeObject;

        public CallOperationPrgtskNumStrategy(TaskLine taskLine, PropType propertyType)
            : base(taskLine, propertyType, MagicObjects.Program)
        {
            if (taskLine is LogicCallOperation)
            {
                callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
            }
        }

        public override bool IsVisible(bool defaultVisibility)
        {
            // Hidden for subtask, by-name and remote calls. It stays visible for program and
            // by-expression calls and for the invoke modes.
            if (callModeObject.IsCallSubtask() || callModeObject.IsCallByName() || callModeObject.IsCallRemote())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// PropertyHasExpression and PropertyHasData are exact opposites, so exactly one of them is
        /// true for any mode. Example: a by-expression call gives true here and false from
        /// PropertyHasData.
        /// </summary>
        public bool PropertyHasExpression(bool defaultHasExpression)
        {
            return callModeObject.IsCallByExpression();
        }

        public bool PropertyHasData()
        {
            return !callModeObject.IsCallByExpression();
        }
    }

    /// <summary>
    /// Shows the priority only outside the subtask, program, expression and name calls, so it stays
    /// visible for remote calls and invoke modes.
    /// </summary>
    internal class CallOperationPriorityStrategy : CallOperationStrategyBase, IPropertyVisible
    {
        public CallOperationPriorityStrategy(TaskLine taskLine)
            : base(taskLine)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallByName())
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Shows the program name only for modes outside the four sub-program calls, which leaves
    /// remote calls and invoke modes.
    /// </summary>
    internal class CallOperationProgNameStrategy : CallOperationStrategyBase, IPropertyVisible
    {
        public CallOperationProgNameStrategy(TaskLine taskLine)
            : base(taskLine)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // Re-reads the mode object on each query and overwrites the field cached by the base
            // constructor. This cast is unguarded, so a line that is not a LogicCallOperation
            // throws here.
            callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
            if (callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallByName())
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Shows the public program name for by-name calls and invoke modes. It reports that the
    /// property carries no data value.
    /// </summary>
    internal class CallOperationPublicProgNameStrategy : CallOperationStrategyBase, IPropertyVisible, IPropertyHasData
    {
        public CallOperationPublicProgNameStrategy(TaskLine taskLine)
            : base(taskLine)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // Unlike the program name strategy, by-name calls are not in this list, so they keep
            // this property visible; remote calls are hidden instead.
            if (callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallRemote())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false for every mode, so callers never treat this property as holding data.
        /// </summary>
        public bool PropertyHasData()
        {
            return false;
        }
    }

    /// <summary>
    /// Uses the same visibility rule as the message id: hidden for subtask, program, expression and
    /// name calls.
    /// </summary>
    internal class CallOperationReasonCodeStrategy : TaskRulesMgVarStrategy, IPropertyVisible
    {
        public CallOperationReasonCodeStrategy(TaskLine taskLine, PropType propType)
            : base(taskLine, propType)
        {
        }

        public override bool IsVisible(bool defaultVisibility)
        {
            var callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
            if (callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() ||
                callModeObject.IsCallByExpression() || callModeObject.IsCallByName())
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Exposes the result file through a file-picking dialog. It is visible outside the sub-program
    /// calls and can be locked for remote calls that do not wait.
    /// </summary>
    internal class CallOperationResultFileStrategy : FileStrategy, IPropertyVisible, IPropertyReadOnly
    {
        private CallOperationModeObject callModeObject;

        public CallOperationResultFileStrategy(TaskLine taskLine, PropType propertyType)
            : base(taskLine, propertyType)
        {
            // Configures the dialog that opens for this file property: an all-files filter and the
            // file-open title. The two flags are passed as they stand to FileDialogData.
            extraData = new FileDialogData(Resources.AllFilesFilter_s, Resources.FileOpen_s, true, true);
            // Unguarded cast: constructing this strategy for a line that is not a
            // LogicCallOperation throws immediately.
            callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallByName())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only for a remote call whose wait expression references no element and
        /// whose TrueFalse value is false. Example: a remote call with a constant false wait gives
        /// true; any non-remote mode gives false.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            if (callModeObject.IsCallRemote())
            {
                // The cast relies on IsCallRemote implying that the mode object is a
                // CallRemoteOperation.
                var logicOperation = (CallRemoteOperation)callModeObject;
                if (!logicOperation.WaitYNExp.Expression.HasReferencedElement && !logicOperation.WaitYNExp.TrueFalse)
                {
                    isReadOnly = true;
                }
            }

            return isReadOnly;
        }
    }

    /// <summary>
    /// Controls the retain-focus option. It is hidden in browser tasks and the main program, and
    /// can be edited only for sub-program calls into a destination subform at some break levels.
    /// </summary>
    internal class CallOperationRetainFocusStrategy : CallOperationStrategyBase, IPropertyVisible, IPropertyReadOnly
    {
        public CallOperationRetainFocusStrategy(TaskLine taskLine)
            : base(taskLine)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // These checks depend on the task alone, not on the call mode, so the property
            // disappears for every call in such tasks.
            if (taskLine.Task.IsTaskBrowser || taskLine.Task.IsMainProgram)
            {
                return false;
            }

            return true;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = defaultReadOnly;

            // Despite the variable name, OnEntry is included as well. These three levels lock the
            // property even when a destination subform is set.
            var isOnEndOrNoneBreakLevel = taskLine.Break.Level == BrkLevel.OnEnd ||
                                          taskLine.Break.Level == BrkLevel.None ||
                                          taskLine.Break.Level == BrkLevel.OnEntry;
            // Example: a program call with a destination subform on a line whose break level is
            // OnEnd gives true. The same call at any level other than OnEnd, None or OnEntry gives
            // false. Without a destination subform the result is always true.
            if ((callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallByName()) &&
                    !string.IsNullOrEmpty(callModeObject.DestinationSubForm))
            {
                isReadOnly = isOnEndOrNoneBreakLevel;
            }
            else
            {
                isReadOnly = true;
            }

            return isReadOnly;
        }
    }

    /// <summary>
    /// Hides the return code for the four sub-program calls and for web service, .NET, lite web
    /// service, OS command and UDP invocations. Among the modes named in this file, only remote
    /// calls and COM invocations keep it visible.
    /// </summary>
    internal class CallOperationReturnCodeStrategy : TaskRulesMgVarStrategy, IPropertyVisible
    {
        public CallOperationReturnCodeStrategy(TaskLine taskLine, PropType propType)
            : base(taskLine, propType)
        {
        }

        public override bool IsVisible(bool defaultVisibility)
        {
            var callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
            if (callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() ||
                callModeObject.IsCallByExpression() || callModeObject.IsCallByName() ||
                callModeObject.IsInvokeWebS() || callModeObject.IsInvokeDotNet() ||
                callModeObject.IsInvokeWebSLite() || callModeObject.IsInvokeOsCommand() ||
                callModeObject.IsInvokeUDP())
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Exposes the returned reference name. It is hidden in rich-client tasks and for subtask or
    /// remote calls, and locked by the destination-subform rule.
    /// </summary>
    internal class CallOperationReturnedRefNameStrategy : TaskRulesMgVarStrategy, IPropertyVisible, IPropertyReadOnly
    {
        private CallOperationModeObject callModeObject;

        public CallOperationReturnedRefNameStrategy(TaskLine taskLine, PropType propType)
            : base(taskLine, propType)
        {
            // Unguarded cast at construction, unlike the checked casts in the return value and
            // base strategies.
            callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
        }

        /// <summary>
        /// Both checks can only clear the flag, so either condition alone hides the property, and
        /// the caller's default is not consulted.
        /// </summary>
        public override bool IsVisible(bool defaultVisibility)
        {
            bool isVisible = true;

            if (taskLine.Task.IsTaskRichClient)
            {
                isVisible = false;
            }

            if (callModeObject.IsCallSubtask() || callModeObject.IsCallRemote())
            {
                isVisible = false;
            }

            return isVisible;
        }

        /// <summary>
        /// Read-only only when a subtask, program, expression or name call has a non-empty
        /// DestinationSubForm.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if ((callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallByName()) &&
                    !string.IsNullOrEmpty(callModeObject.DestinationSubForm))
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Exposes the return value variable. It is hidden for subtask calls and most invoke modes, and
    /// locked by the destination-subform rule.
    /// </summary>
    internal class CallOperationReturnValueStrategy : TaskRulesMgVarStrategy, IPropertyVisible, IPropertyReadOnly
    {
        private CallOperationModeObject callModeObject;

        public CallOperationReturnValueStrategy(TaskLine taskLine, PropType propType)
            : base(taskLine, propType)
        {
            // Checked cast: for any other line type the field stays null, and the queries below
            // would dereference null.
            if (taskLine is LogicCallOperation)
            {
                callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
            }
        }

        public override bool IsVisible(bool defaultVisibility)
        {
            // OS command is the only invoke mode not listed, so it keeps the property visible, as
            // do program, expression, name and remote calls.
            if (callModeObject.IsCallSubtask() || callModeObject.IsInvokeWebS() || callModeObject.IsInvokeDotNet() ||
                callModeObject.IsInvokeWebSLite() || callModeObject.IsInvokeUDP() || callModeObject.IsInvokeCOM())
            {
                return false;
            }

            return true;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if ((callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallByName()) &&
                    !string.IsNullOrEmpty(callModeObject.DestinationSubForm))
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Governs the service selection. It is visible for remote calls and both web service modes,
    /// shown as read-only text, chosen through a selection editor, and resettable to empty.
    /// </summary>
    internal class CallOperationServiceStrategy : CallOperationStrategyBase, IPropertyVisible, IPropertyUIEditor, IPropertyDisplay, IAllowInherit, IResetProperty
    {
        public CallOperationServiceStrategy(TaskLine taskLine)
            : base(taskLine)
        {
        }

        /// <summary>
        /// Lite web service calls always allow inheritance. Every other mode returns the caller's
        /// default unchanged.
        /// </summary>
        public bool AllowInherit(bool defaultValue)
        {
            var isEnable = defaultValue;
            if (callModeObject.IsInvokeWebSLite())
            {
                isEnable = true;
            }

            return isEnable;
        }

        public TypeConverter GetConverter()
        {
            // The text cannot be typed in the grid; the value changes only through the editor
            // returned below.
            return new ReadOnlyDisplayConverter();
        }

        public UITypeEditor GetEditor()
        {
            return new SelectServiceUIEditor(taskLine, PropType.Service);
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // The eight modes listed here hide the service. Among the modes used in this file,
            // that leaves remote calls, web service and lite web service invocations.
            if (callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() ||
                callModeObject.IsCallByName() || callModeObject.IsInvokeDotNet() || callModeObject.IsInvokeOsCommand() ||
                callModeObject.IsInvokeUDP() || callModeObject.IsInvokeCOM())
            {
                return false;
            }

            return true;
        }

        public void ResetValue()
        {
            // Resets to an empty string rather than null, so later reads of Service see a non-null
            // value.
            list.Service = "";
        }
    }

    /// <summary>
    /// Shared base for call strategies that only need the line and its mode object, captured once
    /// at construction.
    /// </summary>
    public class CallOperationStrategyBase : TaskLineStrategyBase
    {
        /// <summary>
        /// Stays null when the line is not a LogicCallOperation. Derived strategies call methods on
        /// it without checking, so they assume a call operation line.
        /// </summary>
        protected CallOperationModeObject callModeObject;

        public CallOperationStrategyBase(TaskLine taskLine)
            : base(taskLine)
        {
            if (taskLine is LogicCallOperation)
            {
                callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
            }
        }
    }

    /// <summary>
    /// Picks the subtask to call, using the subtask strategy over the line's task. It is visible
    /// for subtask calls and invoke modes.
    /// </summary>
    internal class CallOperationSubtaskIdStrategy : SubtaskStrategy, IPropertyVisible
    {
        private TaskLine taskLine;

        public CallOperationSubtaskIdStrategy(TaskLine taskLine, PropType propertyType)
            : base(taskLine, propertyType, taskLine.Task)
        {
            this.taskLine = taskLine;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            var callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
            // Program, expression, name and remote calls select their target through other
            // properties, so the subtask id is hidden for them.
            if (callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallByName() || callModeObject.IsCallRemote())
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Controls the sync-data option. It is hidden for remote calls, and editable only when both
    /// the task context and the destination-subform rule allow it.
    /// </summary>
    internal class CallOperationSyncDataStrategy : CallOperationStrategyBase, IPropertyVisible, IPropertyReadOnly
    {
        public CallOperationSyncDataStrategy(TaskLine taskLine)
            : base(taskLine)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (callModeObject.IsCallRemote())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Editable only when the destination-subform test fails and the task context allows it:
        /// not the main program, not a task-level break, and a TransMode other than Evaluate or
        /// Call. Example: a program call without a destination subform on a line in an
        /// Evaluate-mode task gives true.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = true;
            bool isSyncDataNonReadOnly = true;

            var isSubProgCall = callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallByName();
            // Any of these context conditions alone is enough to keep the flag read-only, whatever
            // the call mode.
            if (taskLine.Task.IsMainProgram || taskLine.Break.IsTaskLevel
                || taskLine.Task.TskrData.TransMode == TransMode.Evaluate
                || taskLine.Task.TskrData.TransMode == TransMode.Call)
            {
                isSyncDataNonReadOnly = false;
            }

            if (isSubProgCall && !string.IsNullOrEmpty(callModeObject.DestinationSubForm))
            {
                isReadOnly = true;
            }
            else if (isSyncDataNonReadOnly)
            {
                isReadOnly = false;
            }

            return isReadOnly;
        }
    }

    /// <summary>
    /// Keeps the wait option visible only for remote calls and OS command invocations among the
    /// modes used in this file; every other listed mode hides it.
    /// </summary>
    internal class CallOperationWaitStrategy : CallOperationStrategyBase, IPropertyVisible
    {
        public CallOperationWaitStrategy(TaskLine taskLine)
            : base(taskLine)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() ||
                callModeObject.IsCallByExpression() || callModeObject.IsCallByName() || callModeObject.IsInvokeWebS() ||
                callModeObject.IsInvokeDotNet() || callModeObject.IsInvokeWebSLite() || callModeObject.IsInvokeUDP() ||
                callModeObject.IsInvokeCOM())
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Shows the COM value property only for COM invocations. It has no base class and reads the
    /// mode through a cast on each query.
    /// </summary>
    internal class CallOperationComValueStrategy : IPropertyVisible
    {
        private TaskLine taskLine;

        public CallOperationComValueStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (((LogicInvokeOperation)taskLine).CallModeObject.IsInvokeCOM())
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Exposes the calling convention for UDP invocations and offers every enum value as a choice.
    /// </summary>
    internal class CallOperationConventionStrategy : IPropertyVisible, IPropertyEnumSubset
    {
        private TaskLine taskLine;

        public CallOperationConventionStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        /// <summary>
        /// Enum.GetValues returns every CallUdpConvention member ordered by underlying value, so
        /// the grid's dropdown lists the full set with none filtered out.
        /// </summary>
        public System.Collections.IList GetEnumSubset()
        {
            return Enum.GetValues(typeof(CallUdpConvention)).Cast<CallUdpConvention>().ToList();
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // Visible only for UDP invocations; every other mode hides it.
            if (((LogicInvokeOperation)taskLine).CallModeObject.IsInvokeUDP())
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Handles the .NET code snippet, visible only for .NET invocations. It is edited through a
    /// zoom editor tied to a window id that the task supplies.
    /// </summary>
    internal class CallOperationDotNetCodeStrategy : IPropertyVisible, IPropertyUIEditor
    {
        private TaskLine taskLine;

        public CallOperationDotNetCodeStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        public UITypeEditor GetEditor()
        {
            // The window id comes from the task for the .NET snippet zoom type and this line, and
            // is handed to the editor together with the line's property list.
            var windowId = taskLine.Task.GetIntegtaionDialogWindowIdByZoomType(ZoomType.OpenDotNetSnippet, taskLine);
            return new ZoomOldParameterUIEditor(taskLine.PropList, taskLine, PropType.DotnetSnippet, windowId, taskLine.Task.LogicHandle);
        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (((LogicInvokeOperation)taskLine).CallModeObject.IsInvokeDotNet())
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Handles the COM element for COM invocations: its visibility, its zoom editor, when zoom is
    /// enabled, and a read-only display.
    /// </summary>
    internal class CallOperationComElementStrategy : IPropertyVisible, IPropertyUIEditor, IPropertyEnableZoom, IPropertyDisplay
    {
        private TaskLine taskLine;

        public CallOperationComElementStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (((LogicInvokeOperation)taskLine).CallModeObject.IsInvokeCOM())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a zoom editor only for a LogicInvokeOperation line in COM mode. Any other case
        /// returns null, so no editor is offered.
        /// </summary>
        public UITypeEditor GetEditor()
        {
            if (taskLine is LogicInvokeOperation)
            {
                if (((LogicInvokeOperation)taskLine).CallModeObject.IsInvokeCOM())
                {
                    var dataSource = taskLine;
                    return new ZoomOldParameterUIEditor(dataSource.PropList, dataSource, PropType.ComElement, taskLine.Task.LogicHandle);
                }
            }

            return null;
        }

        /// <summary>
        /// Zoom is enabled only in COM mode when Result.DisplayIndex is greater than zero. Example:
        /// a COM invocation whose result has DisplayIndex 0 gives false.
        /// </summary>
        public bool EnableZoom()
        {
            if (taskLine is LogicInvokeOperation)
            {
                var callModeObject = ((LogicInvokeOperation)taskLine).CallModeObject;
                if (callModeObject.IsInvokeCOM() && callModeObject.Result.DisplayIndex > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The text is shown read-only in the grid, so changes go through the zoom editor.
        /// </summary>
        public TypeConverter GetConverter()
        {
            return new ReadOnlyDisplayConverter();
        }
    }

    /// <summary>
    /// Keeps the execute-on property hidden for every line and mode. The caller's default is
    /// ignored, and the stored line is never read.
    /// </summary>
    internal class CallOperationExecuteOnStrategy : IPropertyVisible
    {
        private TaskLine taskLine;

        public CallOperationExecuteOnStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            return false;
        }
    }

    /// <summary>
    /// Shows the input schema only for lite web service invocations, the same rule the output
    /// schema strategy follows.
    /// </summary>
    internal class CallOperationInputXSDStrategy : IPropertyVisible
    {
        private TaskLine taskLine;

        public CallOperationInputXSDStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (((LogicInvokeOperation)taskLine).CallModeObject.IsInvokeWebSLite())
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Shows the COM option only for COM invocations, matching the COM value and COM element
    /// strategies.
    /// </summary>
    internal class CallOperationComOptionStrategy : IPropertyVisible
    {
        private TaskLine taskLine;

        public CallOperationComOptionStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (((LogicInvokeOperation)taskLine).CallModeObject.IsInvokeCOM())
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Shows the OS command only for OS command invocations, and reports false from
    /// ShouldUpdateExpression for any value.
    /// </summary>
    internal class CallOperationOsCommandStrategy : IPropertyVisible, IShouldUpdateExpression
    {
        private TaskLine taskLine;

        public CallOperationOsCommandStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (((LogicInvokeOperation)taskLine).CallModeObject.IsInvokeOsCommand())
            {
                return true;
            }

            return false;
        }

        public bool ShouldUpdateExpression(object val)
        {
            // Invoke operation osCommand command should not evaluate expression
            return false;
        }
    }

    /// <summary>
    /// Shows the output schema only for lite web service invocations, mirroring the input schema
    /// strategy.
    /// </summary>
    internal class CallOperationOutputXSDStrategy : IPropertyVisible
    {
        private TaskLine taskLine;

        public CallOperationOutputXSDStrategy(TaskLine taskLine)
        {
            this.taskLine = taskLine;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            if (((LogicInvokeOperation)taskLine).CallModeObject.IsInvokeWebSLite())
            {
                return true;
            }

            return false;
        }
    }
}
