using System.ComponentModel;
using com.torrimex.util;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Program.Logic.Operation
{

  /// <summary>
  /// Maps the Evaluate properties shown in the property panel to binding paths on the operation.
  /// </summary>
  internal class LogicEvaluateOperationFactory : TaskLinePropertyFactory
  {
    public LogicEvaluateOperationFactory(LogicEvaluateOperation line)
      : base(line)
    {
      InitPropertyDescriptions();
    }

    private void InitPropertyDescriptions()
    {
      // The result variable and the expression are both bound by their referenced element key, not
      // by the element itself.
      propertyDescriptions[PropType.ReturnValue] = new PropertyDescription { ValuePropertyName = "Evaluate.ResultVee.ReferencedElementKey" };
      propertyDescriptions[PropType.Evaluate] = new PropertyDescription { ExpressionPropertyName = "Evaluate.Expression.ReferencedElementKey" };
    }
  }

  /// <summary>
  /// Represents the Evaluate operation
  /// </summary>
  public class LogicEvaluateOperation : LogicTaskOperation 
  {
    private Evaluate evaluate;

    /// <summary>
    /// Initializes a new instance of the <see cref="LogicEvaluateOperation"/> class.
    /// </summary>
    /// <param name="task">The task.</param>
    /// <param name="parentTaskLine">The parent task line.</param>
    /// <param name="flw">The Flw object.</param>
    /// <param name="headerIsn">The header isn.</param>
    public LogicEvaluateOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn) : base(task, parentTaskLine, flw, headerIsn)
    {
    }
    
    public override void UnregisterEventHandlers()
    {
      base.UnregisterEventHandlers();
    }

    /// <summary>
    /// Returns the DataProperties of Evaluate Operation 
    /// </summary>
    public Evaluate Evaluate
    {
      get
      {
        // The data object is cached on the first read that finds it. While dataObject is still
        // null, the lookup repeats on each access.
        if (evaluate == null)
        {
          evaluate = (Evaluate)dataObject;
        }
        return evaluate;
      }

    }

    /// <summary>Creates a new data object associated with this task line.</summary>
    /// <returns></returns>
    public override INotifyPropertyChanged CreateDataObject()
    {
      return new Evaluate(Task);
    }

    /// <summary>Gets the type of the logic operation.</summary>
    /// <returns></returns>
    public override LogicOperationType GetLogicOperationType()
    {
      return LogicOperationType.EVALUATE;
    }

    /// <summary>
    /// Gets Description of the Passed Expression
    /// </summary>
    public string ExpressionDesc
    {
      get
      {
        return "ExpressionDesc";
      }
      set
      {

      }
    }

    /// <summary>
    /// check ResultVee is Empty 
    /// </summary>
    public bool ResultIsDefault
    {

      get
      {
        // True while no result variable is referenced.
        return Evaluate.ResultVee.IsKeyEmpty;
      }
    }

    /// <summary>
    /// Gets the Propeties list view model type
    /// </summary>
    public override TorriMex.Studio.Property.ModelType PropertyListModel
    {
      get
      {
        return TorriMex.Studio.Property.ModelType.TaskruleEvaluate;
      }
    }

    public override PropertyWithBindingFactory PropertyFactory
    {
      get
      {
        // A new factory is built on every read.
        return new LogicEvaluateOperationFactory(this);
      }
    }

    /// <summary>
    /// DataObject's Property Changed  
    /// </summary>
    /// <param name="sender">The calling object</param>
    /// <param name="e">The Fired Event</param>
    protected override void dataObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // ResultIsDefault is derived from ResultVee, so a ResultVee change is also raised under the
      // derived name before the base handler runs.
      if (e.PropertyName == "ResultVee")
      {
        OnPropertyChanged("ResultIsDefault");
      }
      base.dataObject_PropertyChanged(sender, e);
    }


    /// <summary>
    /// Gets the type of the Object
    /// </summary>
    public override string ObjectType
    {
      get
      {
        return Studio.Properties.Resources.Evaluate_s;
      }
    }
  }
}
