using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.Logic.Operation
{
  /// <summary>
  /// Represents the Remark operation
  /// </summary>
  public class LogicRemarkOperation : LogicTaskOperation
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="LogicRemarkOperation"/> class.
    /// </summary>
    /// <param name="task">The task.</param>
    /// <param name="parentTaskLine">The parent task line.</param>
    /// <param name="flw">The Flw object.</param>
    /// <param name="headerIsn">The header isn.</param>
    public LogicRemarkOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn) : base(task, parentTaskLine, flw, headerIsn)
    {
    }

    /// <summary>Creates a new data object associated with this task line.</summary>
    /// <returns></returns>
    public override INotifyPropertyChanged CreateDataObject()
    {
      // Unlike the other operations, the remark data object is created without the task.
      return new Remark();
    }

    /// <summary>Gets the type of the logic operation.</summary>
    /// <returns></returns>
    public override LogicOperationType GetLogicOperationType()
    {
      // Remark lines report REMARK, which is also the first entry of the operation combo list.
      return LogicOperationType.REMARK;
    }

    /// <summary>
    /// Gets the Propeties list view model type
    /// </summary>
    public override TorriMex.Studio.Property.ModelType PropertyListModel
    {
      get
      {
        return TorriMex.Studio.Property.ModelType.TaskruleRemark;
      }
    }

    /// <summary>
    /// Gets the type of the Object
    /// </summary>
    public override string ObjectType
    {
      get
      {
        return Resources.Remark_s;
      }
    }

    public override ValidationRulesSet CreateValidationRulesSet()
    {
      // Validation of a remark line uses the remark rule set.
      return new RemarkValidationRuleset(this);
    }
  }
}
