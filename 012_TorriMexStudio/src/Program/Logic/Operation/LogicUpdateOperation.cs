using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using com.torrimex.util;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Property;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.Logic.Operation
{
  /// <summary>
  /// Represents the Update operation
  /// </summary>
  public class LogicUpdateOperation : LogicTaskOperation
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="LogicUpdateOperation"/> class.
    /// </summary>
    /// <param name="task">The task.</param>
    /// <param name="parentTaskLine">The parent task line.</param>
    /// <param name="flw">The Flw object.</param>
    /// <param name="headerIsn">The header isn.</param>
    public LogicUpdateOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn) : base(task, parentTaskLine, flw, headerIsn)
    {
    }

    /// <summary>
    /// Gets the updated variable
    /// </summary>
    [PropertyUsedInHashCode]
    public MgVar MgVarVeeName
    {
      // This property takes part in the hash code, so changing the updated variable changes the
      // operation's hash.
      get { return Update.Var; }
    }

    /// <summary>
    /// Gets the description of the updated variable's mode
    /// </summary>
    public string VeeMode
    {
      // An empty variable reference has no mode to describe.
      get { return Update.Var.Vee == null ? string.Empty : new LocalizationEnumConverter(typeof(VeeMode)).ConvertToString(Update.Var.Vee.Mode); }
    }

    /// <summary>
    /// Returns the DataProperties of Update Operation
    /// </summary>
    public Update Update
    {
      get { return (Update)dataObject; }
    }

    /// <summary>Creates a new data object associated with this task line.</summary>
    /// <returns></returns>
    public override INotifyPropertyChanged CreateDataObject()
    {
      return new Update(Task);
    }

    /// <summary>Gets the type of the logic operation.</summary>
    /// <returns></returns>
    public override LogicOperationType GetLogicOperationType()
    {
      return LogicOperationType.UPDATE;
    }

    /// <summary>
    /// Gets the Propeties list view model type
    /// </summary>
    public override TorriMex.Studio.Property.ModelType PropertyListModel
    {
      get
      {
        return TorriMex.Studio.Property.ModelType.TaskruleUpdate;
      }
    }

    public override PropertyWithBindingFactory PropertyFactory
    {
      get
      {
        // A new factory is built on every read.
        return new LogicUpdateOperationFactory(this);
      }
    }

    public override ValidationRulesSet CreateValidationRulesSet()
    {
      return new LogicUpdateOperationValidationRulesSet(this);
    }

    protected override void dataObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      base.dataObject_PropertyChanged(sender, e);
    }

    /// <summary>
    /// Gets the type of the Object
    /// </summary>
    public override string ObjectType
    {
      get
      {
        return Resources.Update_s;
      }
    }

    /// <summary>
    /// Checks whether an incremental update is allowed for this operation
    /// </summary>
    public bool IsIncrementalUpdateAllowed()
    {
      // Checks run in order. Batch tasks refuse incremental update unless the environment is
      // Japanese. Non-interactive rich-client tasks always refuse. Otherwise the variable's
      // attribute decides.
      if (Task.IsTaskBatch && !StudioEnvironment.IsJapanese)
        return false;
      if (Task.TskRichClientNonInteractive)
        return false;
      if (!IsVariableAllowedForIncrementalUpdate())
        return false;
      return true;
    }

    /// <summary>
    /// Checks whether the updated variable's attribute allows an incremental update
    /// </summary>
    public bool IsVariableAllowedForIncrementalUpdate()
    {
      // Alpha, Boolean, Blob and Unicode variables cannot be updated incrementally. Every other
      // attribute can.
      if (MgVarVeeName.Attr == StorageAttributeType.ALPHA || MgVarVeeName.Attr == StorageAttributeType.BOOLEAN ||
          MgVarVeeName.Attr == StorageAttributeType.BLOB || MgVarVeeName.Attr == StorageAttributeType.UNICODE)
        return false;
      return true;
    }
  }

  internal class LogicUpdateOperationFactory : TaskLinePropertyFactory
  {
    public LogicUpdateOperationFactory(LogicUpdateOperation line) : base(line)
    {
      InitPropertyDescriptions();
    }

    private void InitPropertyDescriptions()
    {
      propertyDescriptions[PropType.Variable] = new PropertyDescription { ValuePropertyName = "MgVarVeeName.ReferencedElementKey" };
      propertyDescriptions[PropType.UpdateWith] = new PropertyDescription { ExpressionPropertyName = "Update.Expression.ReferencedElementKey" };
      // The incremental checkbox is bound to Update.Mode through the converter, which maps the
      // mode to and from a flag.
      propertyDescriptions[PropType.Incremental] = new PropertyDescription { ValuePropertyName = "Update.Mode", ValueConverter = new IncrementalConvertor() };
      propertyDescriptions[PropType.ForceUpdate] = new PropertyDescription { ValuePropertyName = "Update.ForceUpate" };
    }
  }

  /// <summary>
  /// Converts between an update mode and the incremental flag
  /// </summary>
  public class IncrementalConvertor : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Any mode other than INCREMENTAL shows as unchecked. A null or non-UpdateMode value throws
      // on the cast.
      return (UpdateMode)value == UpdateMode.INCREMENTAL;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Unchecking always writes NORMAL, so a mode other than these two does not survive a round
      // trip. For example, INCREMENTAL gives true, and setting false stores NORMAL.
      return (bool)value ? UpdateMode.INCREMENTAL : UpdateMode.NORMAL;
    }
  }
}
