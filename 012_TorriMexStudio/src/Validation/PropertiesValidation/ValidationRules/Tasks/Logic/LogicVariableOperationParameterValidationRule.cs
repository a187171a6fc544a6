/*
 * Checks the storage type of a parameter variable in logic. A parameter is matched by its position
 * under its header against either a user event's parameter list or a variable break. Only
 * CheckerValidate does work, and Validate always returns an empty result. CheckerValidate resets
 * the shared fields (task, result, variable, event parameter) on each run. The helpers it calls
 * fill those fields before the Is* properties read them.
 */
using System.Linq;
using com.torrimex.util;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Logic.Header;
using TorriMex.Studio.Program.Logic.Operation;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Program.UserEvents;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
  internal class LogicVariableOperationParameterValidationRule : ValidationRuleBase
  {
    private Task task;
    private ValidationResult validationResult;
    private VariableOperationCommon variable;
    private EventParameter eventParameter;

    /// <summary>
    /// Both conditions are needed, so only parameter variable operations are checked.
    /// </summary>
    private bool IsParameterInLogic => DataElement is LogicVariableOperation && ((LogicVariableOperation)DataElement).Variable.Vee.IsParameter;

    private bool IsVariableHeaderSelectOperation => ((LogicVariableOperation)DataElement).ParentTaskLine is LogicVariableHeader && ((LogicVariableHeader)((LogicVariableOperation)DataElement).ParentTaskLine).Break.Reference.HasReferencedElement;

    /// <summary>
    /// This holds only when the parent is an event header with a user-event trigger that resolves
    /// to an event.
    /// </summary>
    private bool IsUserEventSelectOperation =>
      ((LogicVariableOperation)DataElement).ParentTaskLine is LogicEventHeader && ((LogicEventHeader)((LogicVariableOperation)DataElement).ParentTaskLine).TriggerType == TriggerType.UserEvent && ((LogicEventHeader)((LogicVariableOperation)DataElement).ParentTaskLine).EventReference.HasReferencedElement;

    private bool IsVariableAlpha => variable.Fld.Attr == StorageAttributeType.ALPHA;

    private bool IsVariableBlob => variable.Fld.Attr == StorageAttributeType.BLOB;

    /// <summary>
    /// The Is* properties on variable and eventParameter need those fields set first.
    /// UserEventValidation sets them before testing.
    /// </summary>
    private bool IsEventParameterOleActiveXVectorDotnet => eventParameter.Attribute == StorageAttributeType.OLE || eventParameter.Attribute == StorageAttributeType.X || eventParameter.Attribute == StorageAttributeType.V || eventParameter.Attribute == StorageAttributeType.DOTNET;

    private bool IsEventParameterAlphaUnicodeBlob => eventParameter.Attribute == StorageAttributeType.ALPHA || eventParameter.Attribute == StorageAttributeType.UNICODE || eventParameter.Attribute == StorageAttributeType.BLOB;

    public override ValidationResult Validate(object value) => new ValidationResult();

    public override ValidationResult CheckerValidate()
    {
      validationResult = new ValidationResult();
      task = DataElement.PropertiesViewModel.Task;

      if (IsParameterInLogic)
      {
        int paramIdx = GetParameterIdx();
        // The user-event check is tried first. The variable-header check runs only when the parent
        // is not a resolved user-event header.
        if (IsUserEventSelectOperation)
          UserEventValidation(paramIdx);
        else if (IsVariableHeaderSelectOperation)
          VariableHeaderValidation(paramIdx);
      }

      return validationResult;
    }

    /// <summary>
    /// Returns a 1-based position. It counts parameter operations whose HeaderIsn equals this
    /// operation's BreakIsn, in collection order, up to and including this operation. For example,
    /// the third parameter under a header gets 3.
    /// </summary>
    private int GetParameterIdx()
    {
      int paramIdx = 0;

      var parameters = task.Logic.DataElementCollection.Items.Where(x => x is LogicVariableOperation && x.HeaderIsn == ((LogicVariableOperation)DataElement).BreakIsn && ((LogicVariableOperation)x).Variable.Vee.IsParameter);

      foreach (var entity in parameters)
      {
        paramIdx++;
        if (entity.Isn == ((LogicVariableOperation)DataElement).Isn)
          break;
      }

      return paramIdx;
    }

    private void UserEventValidation(int paramIdx)
    {
      bool isValid = false;
      var userEvent = (TorriMex.Studio.Program.UserEvents.UserEvent)((LogicEventHeader)((LogicVariableOperation)DataElement).ParentTaskLine).EventReference.ReferencedElement;

      // Parameters past the event's ParameterCount are not checked. The list is indexed from 0, so
      // position 2 reads Items[1].
      if (paramIdx <= userEvent.ParameterCount)
      {
        variable = ((LogicVariableOperation)DataElement).Variable;
        eventParameter = (EventParameter)userEvent.EventsParametersManager.Items[paramIdx - 1];

        // These are the compatible pairs. A BLOB variable accepts OLE, X, V or DOTNET parameters.
        // An ALPHA variable accepts ALPHA, UNICODE or BLOB parameters. Any other variable needs
        // the exact same attribute, so a numeric variable against an ALPHA parameter is an error.
        if (IsVariableBlob && IsEventParameterOleActiveXVectorDotnet)
          isValid = true;
        else if (IsVariableAlpha && IsEventParameterAlphaUnicodeBlob)
          isValid = true;
        else if (variable.Fld.Attr == eventParameter.Attribute)
          isValid = true;

        if (!isValid)
          validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.EvntParamErrTypeMixup);
      }
    }

    /// <summary>
    /// Only the first two parameters are checked. The first must be LOGICAL, and the second must
    /// have the same attribute as the break's referenced variable. Later ones pass.
    /// </summary>
    private void VariableHeaderValidation(int paramIdx)
    {
      if (paramIdx == 1)
      {
        if (((LogicVariableOperation)DataElement).Variable.Fld.Attr != StorageAttributeType.LOGICAL)
          validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabErrFirstParamAttrDef);
      }
      else if (paramIdx == 2)
      {
        MgVar breakField = ((LogicVariableHeader)((LogicVariableOperation)DataElement).ParentTaskLine).Break.Reference;

        if (((LogicVariableOperation)DataElement).Variable.Fld.Attr != breakField.Attr)
          validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabErrSecondParamAttrDef);
      }
    }
  }
}
