/*
 * Base class for logic-unit task-line operations. The static CreateOperation factory reads the
 * flags of a Flw object and builds the matching concrete subclass. For call and user-exit lines it
 * also reads a native call record, so that the operationModes table can choose between an invoke
 * line and a call line. Each subclass reports its kind through GetLogicOperationType, which
 * becomes the selected value of the operation-type combo box. The list of kinds offered in that
 * box is rebuilt on each read, from the task type, the parent break and the line's current
 * operation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.TaskRules;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Utils.Converters;

namespace TorriMex.Studio.Program.Logic.Operation
{
  /// <summary>Base class of the logic operations of a task line.</summary>
  public abstract class LogicTaskOperation : TaskLineOperation
  {
    /// <summary>
    /// Sorts every call mode into one of two line kinds: the external mechanisms map to INVOKE and
    /// the program, task, expression, by-name and remote modes map to CALL. A mode missing from
    /// this table makes the indexer in CreateOperation throw KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<CallOperationMode, LogicOperationType> operationModes = new Dictionary<CallOperationMode, LogicOperationType>()
    {
      { CallOperationMode.WEBSERVICE, LogicOperationType.INVOKE },
      { CallOperationMode.COM, LogicOperationType.INVOKE },
      { CallOperationMode.DOTNET, LogicOperationType.INVOKE },
      { CallOperationMode.OS_COMMAND, LogicOperationType.INVOKE },
      { CallOperationMode.UDP, LogicOperationType.INVOKE },
      { CallOperationMode.WEBSERVICE_LITE, LogicOperationType.INVOKE },
      { CallOperationMode.PROGRAM, LogicOperationType.CALL },
      { CallOperationMode.TASK, LogicOperationType.CALL },
      { CallOperationMode.EXPRESSION, LogicOperationType.CALL },
      { CallOperationMode.BY_NAME, LogicOperationType.CALL },
      { CallOperationMode.REMOTE, LogicOperationType.CALL }
    };

    /// <summary>Initializes a new instance of the <see cref="LogicTaskOperation"/> class.</summary>
    /// <param name="task">The task.</param>
    /// <param name="parentTaskLine">The parent task line.</param>
    /// <param name="flw">The Flw object.</param>
    /// <param name="headerIsn">The header isn.</param>
    protected LogicTaskOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn) : base(task, parentTaskLine, flw, headerIsn)
    {
    }

    /// <summary>Creates the logic operation matching the given Flw object.</summary>
    /// <param name="task">The task.</param>
    /// <param name="parentTaskLine">The parent task line.</param>
    /// <param name="flw">The Flw object.</param>
    /// <param name="headerIsn">The header isn.</param>
    /// <param name="data">The call operation data, used for call operations.</param>
    /// <returns>The created operation, or null if the Flw object matches no operation.</returns>
    public static LogicTaskOperation CreateOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn, IntPtr data)
    {
      // Stays null when none of the Flw flags below is set, so callers must handle a null result.
      LogicTaskOperation operation = null;
      // The flags are tested in this fixed order, and the first one that is true decides the
      // subclass.
      if (flw.IsOprVerify)
        operation = new LogicVerifyOperation(task, parentTaskLine, flw, headerIsn);
      else if (flw.IsOprRemark)
        operation = new LogicRemarkOperation(task, parentTaskLine, flw, headerIsn);
      else if (flw.IsOprUpdate)
        operation = new LogicUpdateOperation(task, parentTaskLine, flw, headerIsn);
      else if (flw.IsOprBeginBlock)
        operation = new LogicBeginBlockOperation(task, parentTaskLine, flw, headerIsn);
      else if (flw.IsOprEndBlock)
        operation = new LogicEndBlockOperation(task, parentTaskLine, flw, headerIsn);
      else if (flw.IsOprEvaluate)
        operation = new LogicEvaluateOperation(task, parentTaskLine, flw, headerIsn);
      else if (flw.IsOprFormOutput)
        operation = new LogicFormOutputOperation(task, parentTaskLine, flw, headerIsn);
      else if (flw.IsOprFormInput)
        operation = new LogicFormInputOperation(task, parentTaskLine, flw, headerIsn);
      else if (flw.IsOprCall || flw.IsOprUserExit)
      {
        // Only this branch reads data, which must point to a native CALL_OPERATION_ITEM;
        // PtrToStructure copies it into a managed struct.
        StudioDllWrapper.CALL_OPERATION_ITEM callItem = (StudioDllWrapper.CALL_OPERATION_ITEM)Marshal.PtrToStructure(data, typeof(StudioDllWrapper.CALL_OPERATION_ITEM));
        // For example, mode COM maps to INVOKE and yields a LogicInvokeOperation, while mode TASK
        // maps to CALL and yields a LogicCallOperation.
        if (operationModes[(CallOperationMode)callItem.mode] == LogicOperationType.INVOKE)
          operation = new LogicInvokeOperation(task, parentTaskLine, flw, headerIsn);
        else
          operation = new LogicCallOperation(task, parentTaskLine, flw, headerIsn);
      }
      else if (flw.IsOprSelectFld)
        operation = new LogicVariableOperation(task, parentTaskLine, flw, headerIsn);
      else if (flw.IsOprRaiseEvent)
        operation = new LogicRaiseEventOperation(task, parentTaskLine, flw, headerIsn);
      return operation;
    }

    public override object GetOperationLineSelectedValue()
    {
      // The combo box shows the line's operation kind, so the selected value is the enum that the
      // subclass reports.
      return GetLogicOperationType();
    }

    /// <summary>Gets the type of the logic operation.</summary>
    /// <returns></returns>
    public virtual LogicOperationType GetLogicOperationType()
    {
      // Subclasses that do not override this report NONE.
      return LogicOperationType.NONE;
    }

    public override EnumDisplayer OperationLineComboBoxItems
    {
      get { return Logic_CalcOperationLineComboBoxItems(); }
    }

    private EnumDisplayer Logic_CalcOperationLineComboBoxItems()
    {
      List<object> items = new List<object>();
      // These seven kinds are offered on every logic line; VERIFY, FORM and VARIABLE are added
      // below only under conditions.
      object[] commonItems = new object[]
      {
        LogicOperationType.REMARK,
        LogicOperationType.UPDATE,
        LogicOperationType.CALL,
        LogicOperationType.INVOKE,
        LogicOperationType.RAISE_EVENT,
        LogicOperationType.EVALUATE,
        LogicOperationType.BLOCK
      };
      items.AddRange(commonItems);

      bool verifyAllowed = true;
      // Verify is withheld when a rich-client task's parent break executes on the server.
      if (Task.IsTaskRichClient && GetParentBreak.ExecOn == ExecOn.Server)
        verifyAllowed = false;
      // A line that is already a Verify keeps VERIFY in the list, so its current selection can
      // still be shown.
      if (verifyAllowed || Flw.IsOprVerify)
        items.Add(LogicOperationType.VERIFY);

      // Because && binds tighter than ||, FORM is offered when the task is neither the main
      // program nor rich client, or when the line already is a form output or form input.
      if (!Task.TaskHeader.IsMainProgram && !Task.IsTaskRichClient || (Flw.IsOprFormOutput || Flw.IsOprFormInput))
        items.Add(LogicOperationType.FORM);

      // VARIABLE is offered under handler, variable or function breaks, or when the line already
      // selects a field.
      if (BrkCanHaveLocalVariables(GetParentBreak.Level) || Flw != null && Flw.IsOprSelectFld)
        items.Add(LogicOperationType.VARIABLE);

      return TaskUtils.CreateEnumDisplayer(typeof(LogicOperationType), items);
    }

    private bool BrkCanHaveLocalVariables(BrkLevel brkLevel)
    {
      // Only these three break levels count as able to hold local variables.
      return brkLevel == BrkLevel.Handler || brkLevel == BrkLevel.Variable || brkLevel == BrkLevel.Function;
    }

    public override string PropertyListTitle
    {
      // Logic lines show an empty title in the property list.
      get { return ""; }
    }

    public override PropertiesViewModel CreatePropertiesViewModel()
    {
      // Each call builds a new view model bound to this operation.
      return new LogicTaskLinePropertiesViewModel(this);
    }
  }
}
