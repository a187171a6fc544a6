/*
 * Decides whether the property grid shows and allows editing of task rule properties, and for some
 * of them which enum values, storage type or editor to offer. Most strategies look only at header
 * rows and choose by the row's break level; a switch returns false for the levels that hide the
 * property, and every level not listed falls through to visible. Handler header rows are also
 * filtered by their trigger type, and a few rules also read the task's type, scope or batch flag.
 * Rows that are not headers keep the property visible and editable unless a rule says otherwise.
 */
using System.Collections;
using System.Linq;

using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Tasks.TaskRules
{
  class TaskRulesTextStrategy : TaskLineStrategyBase, IPropertyVisible
  {
    public TaskRulesTextStrategy(TaskLine taskLine) : base(taskLine) { }

    /// <summary>
    /// This is an explicit interface implementation, so it is reachable only through
    /// IPropertyVisible. On a LogicTaskHeader the text shows only for Exit and Label levels. Levels
    /// not listed, and every other kind of line, keep it visible.
    /// </summary>
    bool IPropertyVisible.IsVisible(bool defaultVisibility)
    {
      if (taskLine is LogicTaskHeader)
        switch (taskLine.Break.Level)
        {
          case BrkLevel.Exit:
          case BrkLevel.Label:
            return true;
          case BrkLevel.Ctrl:
          case BrkLevel.Function:
          case BrkLevel.Group:
          case BrkLevel.Handler:
          case BrkLevel.Rec:
          case BrkLevel.Task:
          case BrkLevel.Variable:
            return false;
        }
      return true;
    }

  }

  /// <summary>
  /// Serves as the base for variable-typed properties, including the call operation strategies.
  /// Their IsVisible overrides return to these header-row rules once their own checks pass.
  /// </summary>
  public class TaskRulesMgVarStrategy : MgVarStrategy, IPropertyVisible
  {
    protected TaskLine taskLine;

    public TaskRulesMgVarStrategy(TaskLine taskLine, PropType propType) : base(taskLine, propType) { this.taskLine = taskLine; }

    public virtual bool IsVisible(bool defaultVisibility)
    {
      // Header rows at Exit, Ctrl, Function, Handler, Label, MainProgram, Rec and Task levels hide
      // the variable. Group and Variable headers, and all other rows, show it.
      if (taskLine.IsRowHeader)
      {
        BrkLevel brkLevel = taskLine.Break.Level;
        switch (brkLevel)
        {
          case BrkLevel.Exit:
            return false;
          case BrkLevel.Ctrl:
          case BrkLevel.Function:
          case BrkLevel.Handler:
          case BrkLevel.Label:
            return false;
          case BrkLevel.MainProgram:
          case BrkLevel.Rec:
          case BrkLevel.Task:
            return false;
        }
      }
      return true;
    }
  }

  class TaskRulesConditionStrategy : IPropertyVisible
  {
    private TaskLine taskLine;
    public TaskRulesConditionStrategy(TaskLine taskLine) { this.taskLine = taskLine; }

    public bool IsVisible(bool defaultVisibility)
    {
      // Function, Group, Label, MainProgram and Task headers hide the condition. A Rec header
      // shows it only when its flow is the begin-link operation.
      if (taskLine.IsRowHeader)
      {
        BrkLevel brkLevel = taskLine.Break.Level;
        switch (brkLevel)
        {
          case BrkLevel.Function:
          case BrkLevel.Group:
          case BrkLevel.Label:
            return false;
          case BrkLevel.Rec:
            return taskLine.Flw.IsOprBeginLink;
          case BrkLevel.MainProgram:
          case BrkLevel.Task:
            return false;
        }
      }
      return true;
    }
  }

  class TaskRulesControlNameStrategy : ControlStrategy, IPropertyVisible, IPropertyReadOnly
  {
    private TaskLine taskLine;
    /// <summary>
    /// The stored line is read back from the base's container rather than from the argument.
    /// </summary>
    public TaskRulesControlNameStrategy(TaskLine taskLine) : base(taskLine, PropType.ControlName) { this.taskLine = (TaskLine)container; }

    public bool IsVisible(bool defaultVisibility)
    {
      if (taskLine.IsRowHeader)
      {
        BrkLevel brkLevel = taskLine.Break.Level;
        switch (brkLevel)
        {
          case BrkLevel.Function:
          case BrkLevel.Group:
          case BrkLevel.Label:
          case BrkLevel.MainProgram:
          case BrkLevel.Rec:
          case BrkLevel.Task:
          case BrkLevel.Variable:
            return false;
        }
      }
      // Handler headers whose trigger is Timer, Expression, Error, Undefined or .NET have no
      // control name to show.
      if (taskLine.IsRowHeader && taskLine.Break.IsHandlerLevel)
        if (taskLine.Break.Trigger.TriggerType == TriggerType.Timer || taskLine.Break.Trigger.TriggerType == TriggerType.Expression || taskLine.Break.Trigger.TriggerType == TriggerType.Error || taskLine.Break.Trigger.TriggerType == TriggerType.Undefined || taskLine.Break.Trigger.TriggerType == TriggerType.DotNet)
          return false;

      return true;
    }

    /// <summary>
    /// Handler headers with those same five triggers are read-only. In batch tasks, every handler
    /// or Ctrl header is read-only as well. Rows that are not headers are always editable.
    /// </summary>
    public bool IsReadOnly(bool defaultReadOnly)
    {
      bool isReadOnly = false;
      if (taskLine.IsRowHeader)
      {
        if (taskLine.Break.IsHandlerLevel)
        {
          TriggerType trigger = taskLine.Break.Trigger.TriggerType;
          switch (trigger)
          {
            case TriggerType.DotNet:
            case TriggerType.Expression:
            case TriggerType.Error:
            case TriggerType.Timer:
            case TriggerType.Undefined:
              isReadOnly = true;
              break;
          }
        }

        if (taskLine.Task.IsTaskBatch)
        {
          if (taskLine.Break.IsHandlerLevel || taskLine.Break.Level == BrkLevel.Ctrl)
          {
            isReadOnly = true;
          }
        }
      }
      return isReadOnly;
    }
  }

  class TaskRulesErrorDirectiveStrategy : TaskLineStrategyBase, IPropertyVisible, IPropertyReadOnly
  {
    public TaskRulesErrorDirectiveStrategy(TaskLine taskLine) : base(taskLine) { }

    public bool IsVisible(bool defaultVisibility)
    {
      // Shown only on a handler header that handles errors.
      if (taskLine.IsRowHeader && taskLine.Break.IsHandlerLevel && taskLine.Break.Trigger.TriggerType == TriggerType.Error)
        return true;

      return false;
    }

    public bool IsReadOnly(bool defaultReadOnly)
    {
      bool isReadOnly = false;
      // Handler headers with any trigger other than Error are locked; all other rows stay
      // editable.
      if (taskLine.IsRowHeader && taskLine.Break.IsHandlerLevel && taskLine.Break.Trigger.TriggerType != TriggerType.Error)
        isReadOnly = true;

      return isReadOnly;
    }
  }

  class TaskRulesErrorMessageStrategy : TaskLineStrategyBase, IPropertyVisible, IPropertyReadOnly
  {
    public TaskRulesErrorMessageStrategy(TaskLine taskLine) : base(taskLine) { }

    public bool IsVisible(bool defaultVisibility)
    {

      // Shown on exactly the same rows as the error directive: handler headers with an Error
      // trigger.
      if (taskLine.IsRowHeader && taskLine.Break.IsHandlerLevel && taskLine.Break.Trigger.TriggerType == TriggerType.Error)
        return true;
      return false;
    }

    public bool IsReadOnly(bool defaultReadOnly)
    {
      bool isReadOnly = false;
      if (taskLine.IsRowHeader && taskLine.Break.IsHandlerLevel && taskLine.Break.Trigger.TriggerType != TriggerType.Error)
        isReadOnly = true;

      return isReadOnly;
    }
  }

  partial class TaskRulesExecuteOnStrategy : TaskLineStrategyBase, IPropertyVisible, IPropertyReadOnly, IPropertyEnumSubset
  {
    public TaskRulesExecuteOnStrategy(TaskLine taskLine) : base(taskLine) { }

    /// <summary>
    /// Visible only when the task's header type is Form, whatever the row.
    /// </summary>
    public bool IsVisible(bool defaultVisibility) { return taskLine.Task.TaskHeader.TaskType == TaskFlow.Form; }

    /// <summary>
    /// On header rows, editing is allowed only for Function headers and for handler headers whose
    /// trigger is neither .NET nor Error. Rows that are not headers are always editable.
    /// </summary>
    public bool IsReadOnly(bool defaultReadOnly)
    {
      bool isReadOnly = false;
      if (taskLine.IsRowHeader)
      {
        if (taskLine.Break.IsHandlerLevel)
        {
          TriggerType trigger = taskLine.Break.Trigger.TriggerType;

          if (trigger == TriggerType.DotNet || trigger == TriggerType.Error)
            isReadOnly = true;
        }

        if (!taskLine.Break.IsHandlerLevel && taskLine.Break.Level != BrkLevel.Function)
          isReadOnly = true;
      }

      return isReadOnly;
    }

    /// <summary>
    /// Offers the Val of each ExecOnOptions entry, boxed into a list.
    /// </summary>
    public System.Collections.IList GetEnumSubset()
    {
      return ExecOnOptions.Select(n => n.Val).Cast<object>().ToList();
    }
  }

  class TaskRulesFunctionNameStrategy : TaskLineStrategyBase, IPropertyVisible
  {
    public TaskRulesFunctionNameStrategy(TaskLine taskLine) : base(taskLine) { }

    /// <summary>
    /// Header rows at the listed levels hide the name. A Function header, and levels not listed
    /// such as Exit, keep it visible.
    /// </summary>
    public bool IsVisible(bool defaultVisibility)
    {
      if (taskLine.IsRowHeader)
      {
        BrkLevel brkLevel = taskLine.Break.Level;
        switch (brkLevel)
        {
          case BrkLevel.Ctrl:
          case BrkLevel.Group:
          case BrkLevel.Handler:
          case BrkLevel.Label:
          case BrkLevel.MainProgram:
          case BrkLevel.Rec:
          case BrkLevel.Task:
          case BrkLevel.Variable:
            return false;
        }
      }
      return true;
    }
  }

  class TaskRulesLogicLevelStrategy : IPropertyVisible, IPropertyEnumSubset
  {
    private TaskLine taskLine;
    public TaskRulesLogicLevelStrategy(TaskLine taskLine) { this.taskLine = taskLine; }

    public bool IsVisible(bool defaultVisibility)
    {
      // Function, Handler, Label and MainProgram headers hide the logic level.
      if (taskLine.IsRowHeader)
      {
        BrkLevel brkLevel = taskLine.Break.Level;
        switch (brkLevel)
        {
          case BrkLevel.Function:
          case BrkLevel.Handler:
          case BrkLevel.Label:
          case BrkLevel.MainProgram:
            return false;
        }
      }
      return true;
    }

    IList IPropertyEnumSubset.GetEnumSubset()
    {
      // Only prefix/suffix headers supply their own level options. Any other line returns null.
      if (taskLine is LogicPrefixSuffixHeader)
        return ((LogicPrefixSuffixHeader)taskLine).logicLevelOptions.Select(n => n.Val).Cast<object>().ToList();

      return null;
    }
  }

  class TaskRulesPropagateStrategy : TaskLineStrategyBase, IPropertyVisible, IPropertyReadOnly
  {
    public TaskRulesPropagateStrategy(TaskLine taskLine) : base(taskLine) { }

    public bool IsVisible(bool defaultVisibility)
    {
      if (taskLine.IsRowHeader)
      {
        BrkLevel brkLevel = taskLine.Break.Level;
        switch (brkLevel)
        {
          case BrkLevel.Ctrl:
          case BrkLevel.Function:
          case BrkLevel.Group:
          case BrkLevel.Label:
          case BrkLevel.MainProgram:
          case BrkLevel.Rec:
          case BrkLevel.Task:
          case BrkLevel.Variable:
            return false;
        }
      }
      // Handler headers triggered by a timer or an expression hide propagation.
      if (taskLine.IsRowHeader && taskLine.Break.IsHandlerLevel)
        if (taskLine.Break.Trigger.TriggerType == TriggerType.Timer || taskLine.Break.Trigger.TriggerType == TriggerType.Expression)
          return false;

      return true;
    }

    public bool IsReadOnly(bool defaultReadOnly)
    {
      // Timer and expression handler headers are read-only, and so is any header row whose break
      // scope is Program.
      bool isReadOnly = false;
      if (taskLine.IsRowHeader)
      {
        if (taskLine.Break.IsHandlerLevel)
        {
          TriggerClass trigger = taskLine.Break.Trigger;
          if (trigger.TriggerType == TriggerType.Timer || trigger.TriggerType == TriggerType.Expression)
            isReadOnly = true;
        }

        if (taskLine.Break.Scope == BrkScope.Program)
          isReadOnly = true;
      }

      return isReadOnly;
    }
  }

  class TaskRulesReturnsStrategy : IPropertyVisible, IPropertyStorageType
  {
    private TaskLine taskLine;
    public TaskRulesReturnsStrategy(TaskLine taskLine) { this.taskLine = taskLine; }

    /// <summary>
    /// Every header level except Function, and levels not listed such as Exit, hides the return
    /// value.
    /// </summary>
    public bool IsVisible(bool defaultVisibility)
    {
      if (taskLine.IsRowHeader)
      {
        BrkLevel brkLevel = taskLine.Break.Level;
        switch (brkLevel)
        {
          case BrkLevel.Ctrl:
          case BrkLevel.Group:
          case BrkLevel.Handler:
          case BrkLevel.Label:
          case BrkLevel.MainProgram:
          case BrkLevel.Rec:
          case BrkLevel.Task:
          case BrkLevel.Variable:
            return false;
        }
      }
      return true;
    }

    public char GetStorageType(char defaultStorageType)
    {
      // A Function-level break forces '*' as the storage type, whether or not the row is a header;
      // every other level keeps the caller's default.
      if (taskLine.Break.Level == BrkLevel.Function)
        return '*';
      else
        return defaultStorageType;
    }
  }

  partial class TaskRulesScopeStrategy : IPropertyVisible, IPropertyEnumSubset
  {
    private TaskLine taskLine;
    public TaskRulesScopeStrategy(TaskLine taskLine) { this.taskLine = taskLine; }

    /// <summary>
    /// Function, Handler, Exit headers and all other rows show the scope; the listed header levels
    /// hide it.
    /// </summary>
    public bool IsVisible(bool defaultVisibility)
    {
      if (taskLine.IsRowHeader)
      {
        BrkLevel brkLevel = taskLine.Break.Level;
        switch (brkLevel)
        {
          case BrkLevel.Ctrl:
          case BrkLevel.Group:
          case BrkLevel.Label:
          case BrkLevel.MainProgram:
          case BrkLevel.Rec:
          case BrkLevel.Task:
          case BrkLevel.Variable:
            return false;
        }
      }

      return true;
    }

    public System.Collections.IList GetEnumSubset()
    {
      // Offers the Val of each AccessOptions entry, boxed into a list.
      return AccessOptions.Select(n => n.Val).Cast<object>().ToList();
    }
  }

  class TaskRulesTriggerStrategy : TaskLineStrategyBase, IPropertyVisible, IPropertyUIEditor
  {
    public TaskRulesTriggerStrategy(TaskLine taskLine) : base(taskLine) { }

    public bool IsVisible(bool defaultVisibility)
    {
      if (taskLine.IsRowHeader)
      {
        BrkLevel brkLevel = taskLine.Break.Level;
        switch (brkLevel)
        {
          case BrkLevel.Ctrl:
          case BrkLevel.Function:
          case BrkLevel.Group:
          case BrkLevel.Label:
          case BrkLevel.MainProgram:
          case BrkLevel.Rec:
          case BrkLevel.Task:
          case BrkLevel.Variable:
            return false;
          // Handler headers show the trigger unless it is a .NET trigger; the break then falls
          // through to visible.
          case BrkLevel.Handler:
            if (taskLine.Break.Trigger.TriggerType == TriggerType.DotNet)
              return false;
            break;
        }
      }

      return true;
    }

    public System.Drawing.Design.UITypeEditor GetEditor()
    {
      System.Drawing.Design.UITypeEditor editor = null;
      TriggerClass trigger = taskLine.Break.Trigger;
      // An editor is offered only when the trigger type maps to a zoom type other than Undefined.
      // Otherwise the result is null.
      if (trigger.TriggerType.GetZoomType() != Project.ZoomType.Undefined)
        editor = new UIEditors.TriggerClassUIEditor(taskLine, PropType.Trigger);

      return editor;
    }
  }
}
