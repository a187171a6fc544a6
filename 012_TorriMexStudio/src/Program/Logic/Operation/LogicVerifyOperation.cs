/*
 * Verify operation of the logic unit together with its property factory. The factory maps each
 * Verify property type to binding paths on the Verify data object. The operation exposes that data
 * object, the lists for the mode and display combo boxes, and the message text. Changes to the
 * message or its expression are re-raised as MessageDesc, so views bound to the text refresh.
 * REVERT is offered as a mode only when the line already uses it or the parent break allows it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Utils.Converters;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.Logic.Operation
{
  /// <summary>
  /// Supplies the binding paths that the property grid uses for a Verify line.
  /// </summary>
  internal class LogicVerifyOperationFactory : TaskLinePropertyFactory
  {
    public LogicVerifyOperationFactory(LogicVerifyOperation line)
      : base(line)
    {
      InitPropertyDescriptions();
    }

    private void InitPropertyDescriptions()
    {
      // Text binds both a literal message and a message expression key, which lets the grid show
      // either form.
      propertyDescriptions[PropType.Text] = new PropertyDescription { ValuePropertyName = "Verify.Message", ExpressionPropertyName = "Verify.ExpMsg.ReferencedElementKey" };
      propertyDescriptions[PropType.VerifyMode] = new PropertyDescription { ValuePropertyName = "Verify.Mode" };
      propertyDescriptions[PropType.Display] = new PropertyDescription { ValuePropertyName = "Verify.Display" };
      propertyDescriptions[PropType.VerifyTitle] = new PropertyDescription { ValuePropertyName = "Verify.Title", ExpressionPropertyName = "Verify.ExpTitle" };
      // ReturnValue and VerifyReturnValue bind the same path, so both entries edit one referenced
      // variable.
      propertyDescriptions[PropType.ReturnValue] = new PropertyDescription { ValuePropertyName = "Verify.ReturnValue.ReferencedElementKey" };
      propertyDescriptions[PropType.VerifyImage] = new PropertyDescription { ValuePropertyName = "Verify.Image" };
      propertyDescriptions[PropType.VerifyButtons] = new PropertyDescription { ValuePropertyName = "Verify.Buttons" };
      propertyDescriptions[PropType.VerifyDefaultButton] = new PropertyDescription { ValuePropertyName = "Verify.DefaultButton", ExpressionPropertyName = "Verify.DefaultButtonExp" };
      propertyDescriptions[PropType.VerifyReturnValue] = new PropertyDescription { ValuePropertyName = "Verify.ReturnValue.ReferencedElementKey" };
      // The error-log-append flag binds through its TrueFalse member as a boolean.
      propertyDescriptions[PropType.VerifyErrorLogAppend] = new PropertyDescription { ValuePropertyName = "Verify.ErrlogAppend.TrueFalse" }; // boolean
    }
  }

  /// <summary>
  /// Represents the Verify operation
  /// </summary>
  public class LogicVerifyOperation : LogicTaskOperation
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="LogicVerifyOperation"/> class.
    /// </summary>
    /// <param name="task">The task.</param>
    /// <param name="parentTaskLine">The parent task line.</param>
    /// <param name="flw">The Flw object.</param>
    /// <param name="headerIsn">The header isn.</param>
    public LogicVerifyOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn) : base(task, parentTaskLine, flw, headerIsn)
    {
    }

    /// <summary>
    /// Returns the DataProperties of Verify Operation
    /// </summary>
    public Verify Verify
    {
      // Casts the object produced by CreateDataObject; it is valid only after the base class has
      // created it.
      get { return (Verify)dataObject; }
    }

    /// <summary>Creates a new data object associated with this task line.</summary>
    /// <returns></returns>
    public override INotifyPropertyChanged CreateDataObject()
    {
      return new Verify(Task);
    }

    /// <summary>Gets the type of the logic operation.</summary>
    /// <returns></returns>
    public override LogicOperationType GetLogicOperationType()
    {
      return LogicOperationType.VERIFY;
    }

    /// <summary>
    /// Gets the verify modes allowed for this operation
    /// </summary>
    public List<object> AllowedVerifyModes
    {
      get
      {
        // ERROR and WARNING are offered in every case.
        List<object> modes = new List<object>();
        modes.Add(VerifyMode.ERROR);
        modes.Add(VerifyMode.WARNING);
        // A line already set to REVERT keeps the option even where it is not allowed. For example,
        // mode ERROR under a Task break yields only ERROR and WARNING.
        if (Verify.Mode == VerifyMode.REVERT || VerifyRevertAllowed())
          modes.Add(VerifyMode.REVERT);
        return modes;
      }
    }

    public EnumDisplayer ModeComboBoxItems
    {
      get
      {
        // The mode combo box is built from AllowedVerifyModes, so it follows the same REVERT rule.
        return TaskUtils.CreateEnumDisplayer(typeof(VerifyMode), AllowedVerifyModes);
      }
    }

    public EnumDisplayer DisplayComboBoxItems
    {
      get
      {
        // Only the box and status-line display targets are offered.
        List<object> displays = new List<object>() { VerifyDisplay.BOX, VerifyDisplay.STATUS };
        return TaskUtils.CreateEnumDisplayer(typeof(VerifyDisplay), displays);
      }
    }

    private bool VerifyRevertAllowed()
    {
      bool allowed = true;
      BrkLevel level = GetParentBreak.Level;
      // Revert is refused under Task, Record, Group, Other and Variable breaks, under Control
      // breaks of type Change, and under handlers triggered by ActiveX or error events. For
      // example, a Control break of another type, or a Function break, allows it.
      if (level == BrkLevel.Task || level == BrkLevel.Record || level == BrkLevel.Group || level == BrkLevel.Other || level == BrkLevel.Variable ||
          (level == BrkLevel.Control && GetParentBreak.Type == BrkType.Change) ||
          (level == BrkLevel.Handler && (GetParentBreak.Trigger.TriggerType == TriggerType.ActiveX || GetParentBreak.Trigger.TriggerType == TriggerType.Error)))
        allowed = false;
      return allowed;
    }

    /// <summary>
    /// Gets or sets the message text
    /// </summary>
    [PropertyUsedInHashCode]
    public string MessageDesc
    {
      get { return Verify.Message; }
      set
      {
        // Skips the write and the notification when the text is unchanged.
        if (Verify.Message != value)
        {
          Verify.Message = value;
          OnPropertyChanged("MessageDesc");
        }
      }
    }

    public bool MessageDescIsVisible
    {
      // The literal message is shown only while no message expression is referenced, meaning its
      // key is zero or below.
      get { return Verify.ExpMsg.ReferencedElementKey <= 0; }
    }

    /// <summary>
    /// Gets the Propeties list view model type
    /// </summary>
    public override TorriMex.Studio.Property.ModelType PropertyListModel
    {
      get
      {
        return TorriMex.Studio.Property.ModelType.TaskruleVerify;
      }
    }

    public override PropertyWithBindingFactory PropertyFactory
    {
      get
      {
        // A new factory is built on each read, with freshly initialized descriptions.
        return new LogicVerifyOperationFactory(this);
      }
    }

    public override ValidationRulesSet CreateValidationRulesSet()
    {
      // Validation rules are created per call for this operation.
      return new LogicVerifyOperationValidationRulesSet(this);
    }

    protected override void dataObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // A change to either the message expression or the literal text can alter what MessageDesc
      // shows, so both re-raise it before the base handling runs.
      if (e.PropertyName == "ExpMsg")
        OnPropertyChanged("MessageDesc");
      else if (e.PropertyName == "Message")
        OnPropertyChanged("MessageDesc");
      base.dataObject_PropertyChanged(sender, e);
    }

    /// <summary>
    /// Gets the type of the Object
    /// </summary>
    public override string ObjectType
    {
      get
      {
        return Resources.Verify_s;
      }
    }
  }
}
