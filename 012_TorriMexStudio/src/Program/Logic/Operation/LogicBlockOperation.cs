using log4net;
using System.Reflection;
using com.torrimex.util;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Program.Logic.Operation
{
  /// <summary>Base operation that holds child operations  - like a begin-block-operation.</summary>
  public abstract class LogicBlockOperation : LogicTaskOperation
  {
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>Initializes a new instance of the <see cref="LogicBlockOperation"/> class.</summary>
    /// <param name="task">The task.</param>
    /// <param name="parentTaskLine">The parent task line.</param>
    /// <param name="flw">The Flw object.</param>
    /// <param name="headerIsn">The header isn.</param>
    public LogicBlockOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn) : base(task, parentTaskLine, flw, headerIsn)
    {
    }

    /// <summary>
    /// Default storage for block kinds that have no data object, such as the end-block operation.
    /// Subclasses may redirect it.
    /// </summary>
    protected virtual BlockTypes ModeInternal { get; set; }

    /// <summary>Gets or sets the mode.</summary>
    public BlockTypes Mode
    {
      get { return ModeInternal; }
      set
      {
        // Logged on every assignment, even when the value does not change.
        log.DebugFormat("Changing block mode from {0} to {1}", this.ModeInternal, value);
        if (this.ModeInternal != value)
        {
          this.ModeInternal = value;
          // The change is raised as "BlockMode", not "Mode", so bindings must listen for that
          // name. Assigning the current value raises nothing.
          OnPropertyChanged("BlockMode", value);
        }
      }
    }

    /// <summary>Gets the type of the logic operation.</summary>
    /// <returns></returns>
    public override LogicOperationType GetLogicOperationType()
    {
      return LogicOperationType.BLOCK;
    }

    /// <summary>Gets the type of the object.</summary>
    public override string ObjectType
    {
      get { return Resources.Block_s; }
    }

  }
}
