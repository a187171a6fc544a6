/*
 * Decides, for each property of a call or invoke task line, whether the property grid shows it,
 * lets it be edited, or opens a special editor. Each strategy wraps one task line and reads its
 * call mode object, which tells which kind of call the line makes: a COM, .NET, web service, OS
 * command or UDP invoke, or a subtask, program, expression, name or remote call. The answer for a
 * property comes from that kind of call, plus the task's browser or main program flags and the
 * break level where those matter. Strategies that cast the line to LogicCallOperation or
 * LogicInvokeOperation without a check expect to be built only for such lines.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.Logic.Operation.Call;
using TorriMex.Studio.Program.TaskItem;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules.CallOperation
{
  class CallOperationComReturnValueStrategy : TaskRulesMgVarStrategy, IPropertyReadOnly
  {
    public CallOperationComReturnValueStrategy(TaskLine taskLine, PropType propType) : base(taskLine, propType) { }

    /// <summary>
    /// Hidden for OS command and UDP invokes. Every other line falls back to the header-row rules
    /// of TaskRulesMgVarStrategy.
    /// </summary>
    public override bool IsVisible(bool defaultVisibility)
    {
      if (taskLine is LogicInvokeOperation)
      {
        CallOperationModeObject callModeObject = ((LogicInvokeOperation)taskLine).CallModeObject;
        if (callModeObject.IsInvokeOsCommand() || callModeObject.IsInvokeUDP())
          return false;
      }

      return base.IsVisible(defaultVisibility);
    }

    /// <summary>
    /// Only COM invokes get the zoom parameter editor, which is built from the line's own property
    /// list and the task's logic handle. All other lines use the base editor.
    /// </summary>
    public override System.Drawing.Design.UITypeEditor GetEditor()
    {
      if (taskLine is LogicInvokeOperation)
      {
        IPropertyListContainer callOperationContainer = taskLine;

        if (((LogicInvokeOperation)taskLine).CallModeObject.IsInvokeCOM())
          return new UIEditors.ZoomOldParameterUIEditor((PropListBase)callOperationContainer.PropList, callOperationContainer, propType, taskLine.Task.LogicHandle);
      }
      return base.GetEditor();
    }

    public bool IsReadOnly(bool defaultReadOnly)
    {
      bool isReadOnly = false;

      // Only invoke lines carry these rules; any other call line stays editable.
      if (!(taskLine is LogicInvokeOperation))
        return isReadOnly;
      // A lite web service invoke stays read-only until it has a service name, where null counts
      // as missing. A .NET invoke stays read-only while its Result key is empty. Other invoke
      // kinds stay editable.
      CallOperationModeObject callModeObject = ((LogicInvokeOperation)taskLine).CallModeObject;
      if (callModeObject.IsInvokeWebSLite())
        isReadOnly = string.IsNullOrEmpty(((InvokeWebSLiteOperation)callModeObject).ServiceName);
      else if (callModeObject.IsInvokeDotNet())
        isReadOnly = ((InvokeDotNetOperation)callModeObject).Result.IsKeyEmpty;

      return isReadOnly;
    }
  }

  class CallOperationErrorDescriptionStrategy : TaskRulesMgVarStrategy, IPropertyReadOnly
  {
    public CallOperationErrorDescriptionStrategy(TaskLine taskLine, PropType propType) : base(taskLine, propType) { }

    /// <summary>
    /// Hidden for .NET, OS command, UDP and COM calls and visible for every other kind. The base
    /// header-row rules are never consulted, so defaultVisibility has no effect.
    /// </summary>
    public override bool IsVisible(bool defaultVisibility)
    {
      CallOperationModeObject callModeObject = ((LogicCallOperation)taskLine).CallModeObject;

      if (callModeObject.IsInvokeDotNet() || callModeObject.IsInvokeOsCommand() || callModeObject.IsInvokeUDP() || callModeObject.IsInvokeCOM())
        return false;

      return true;
    }

    public bool IsReadOnly(bool defaultReadOnly)
    {
      bool isReadOnly = false;

      // Only a lite web service call whose service name equals "" is read-only. A null name is not
      // caught by this comparison.
      CallOperationModeObject callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
      if (callModeObject.IsInvokeWebSLite())
        isReadOnly = ((InvokeWebSLiteOperation)callModeObject).ServiceName == "";

      return isReadOnly;
    }
  }

  class CallOperationHeadersStrategy : TaskRulesMgVarStrategy, IPropertyVisible
  {
    CallOperationModeObject callModeObject;
    public CallOperationHeadersStrategy(TaskLine taskLine, PropType propType) : base(taskLine, propType)
    {
      // The call mode object is read once, when the strategy is built, and IsVisible uses that
      // stored reference.
      callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
    }

    public override bool IsVisible(bool defaultVisibility)
    {
      // Only full web service invokes show headers; lite web service invokes do not.
      if (callModeObject.IsInvokeWebS())
        return true;

      return false;
    }
  }

  class CallOperationWebServiceOperationStrategy : CallOperationStrategyBase, IPropertyVisible, IPropertyReadOnly
  {
    public CallOperationWebServiceOperationStrategy(TaskLine taskLine) : base(taskLine) { }

    /// <summary>
    /// For both web service kinds the operation cannot be edited until a service name has been
    /// entered.
    /// </summary>
    public bool IsReadOnly(bool defaultReadOnly)
    {
      bool isReadOnly = false;

      CallOperationModeObject callModeObject = ((LogicInvokeOperation)taskLine).CallModeObject;
      if (callModeObject.IsInvokeWebS())
        isReadOnly = ((InvokeWebSOperation)callModeObject).ServiceName == "";
      else if (callModeObject.IsInvokeWebSLite())
        isReadOnly = ((InvokeWebSLiteOperation)callModeObject).ServiceName == "";

      return isReadOnly;
    }

    public bool IsVisible(bool defaultVisibility)
    {
      CallOperationModeObject callModeObject = ((LogicInvokeOperation)taskLine).CallModeObject;
      if (callModeObject.IsInvokeWebS() || callModeObject.IsInvokeWebSLite())
        return true;

      return false;
    }
  }

  class CallOperationCabinetFilenameStrategy : CallOperationStrategyBase, IPropertyVisible
  {
    public CallOperationCabinetFilenameStrategy(TaskLine taskLine) : base(taskLine) { }

    /// <summary>
    /// Hidden for subtask, program, expression and remote calls. Any other kind of call shows the
    /// file name.
    /// </summary>
    public bool IsVisible(bool defaultVisibility)
    {
      if (callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallRemote())
        return false;

      return true;
    }
  }

  class CallOperationDestinationFrameStrategy : CallOperationStrategyBase, IPropertyVisible, IPropertyReadOnly
  {
    public CallOperationDestinationFrameStrategy(TaskLine taskLine) : base(taskLine) { }

    /// <summary>
    /// Visible only in browser tasks, but not on a main program handler row and never for remote
    /// calls.
    /// </summary>
    public bool IsVisible(bool defaultVisibility)
    {
      bool isVisible = true;
      if (!taskLine.Task.IsTaskBrowser || (taskLine.Task.IsMainProgram && taskLine.Break.Level == BrkLevel.Handler))
        isVisible = false;
      if (callModeObject.IsCallRemote())
        isVisible = false;

      return isVisible;
    }

    /// <summary>
    /// Read-only outside browser tasks, with one exception: a main program handler row stays
    /// editable. For example, a non-browser main program handler row is editable but hidden by
    /// IsVisible, while any row in a browser task is editable.
    /// </summary>
    public bool IsReadOnly(bool defaultReadOnly)
    {
      if (!taskLine.Task.IsTaskBrowser)
        if (!taskLine.Task.IsMainProgram || taskLine.Break.Level != BrkLevel.Handler)
          return true;
      return false;
    }
  }

  class CallOperationDestSubformNameStrategy : ControlStrategy, IPropertyVisible, IPropertyReadOnly
  {
    CallOperationModeObject callModeObject;
    TaskLine taskLine;
    public CallOperationDestSubformNameStrategy(TaskLine taskLine, PropType propertyType) : base(taskLine, propertyType)
    {
      // The line is kept in a field of this class so that Filter can hand items to it.
      this.taskLine = taskLine;
      callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
    }

    public bool IsVisible(bool defaultVisibility)
    {
      // Never shown in browser tasks or in the main program, whatever the kind of call.
      if (Task.IsTaskBrowser || Task.IsMainProgram)
        return false;

      return true;
    }

    public bool IsReadOnly(bool defaultReadOnly)
    {
      // Editable only for subtask, program, expression and name calls.
      if (callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallByName())
        return false;

      return true;
    }

    public override bool Filter(object item)
    {
      // The line's own Filter, called with this property's type, decides which items are offered.
      return taskLine.Filter(item, propType);
    }
  }

  class CallOperationDestSubformStrategy : CallOperationStrategyBase, IPropertyVisible, IPropertyReadOnly
  {
    public CallOperationDestSubformStrategy(TaskLine taskLine) : base(taskLine) { }

    public bool IsVisible(bool defaultVisibility) 
    {
      // This property is always hidden. IsReadOnly still applies the same call-kind rule as the
      // subform name property.
      return false; 
    }

    public bool IsReadOnly(bool defaultReadOnly)
    {
      if (callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallByName())
        return false;

      return true;
    }
  }

  public class CallOperationFlowDirectionStrategy : TaskRulesFlowDirectionStrategy, IPropertyReadOnly
  {
    private CallOperationModeObject callModeObject;

    public CallOperationFlowDirectionStrategy(TaskLine taskLine) : base(taskLine)
    {
      callModeObject = ((LogicCallOperation)taskLine).CallModeObject;
    }

    public bool IsReadOnly(bool defaultReadOnly)
    {
      // Once a subtask, program, expression or name call has a destination subform set, its flow
      // direction is locked. Without a subform, or for other kinds of call, it stays editable.
      if ((callModeObject.IsCallSubtask() || callModeObject.IsCallProgram() || callModeObject.IsCallByExpression() || callModeObject.IsCallByName())
        && !string.IsNullOrEmpty(callModeObject.DestinationSubForm))
        return true;

      return false;
    }
  }
}
