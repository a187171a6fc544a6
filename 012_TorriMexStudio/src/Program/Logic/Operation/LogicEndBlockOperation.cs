using com.torrimex.util;
using TorriMex.Studio.Program.TaskItem;
using System.ComponentModel;

namespace TorriMex.Studio.Program.Logic.Operation
{
  /// <summary>A logic operation that marks the end of a block.</summary>
  public class LogicEndBlockOperation : LogicBlockOperation
  {
    /// <summary>Initializes a new instance of the <see cref="LogicEndBlockOperation"/> class.</summary>
    /// <param name="task">The task.</param>
    /// <param name="parentTaskLine">The parent task line.</param>
    /// <param name="flw">The flw.</param>
    /// <param name="headerIsn">The header isn.</param>
    public LogicEndBlockOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn) : base(task, parentTaskLine, flw, headerIsn)
    {
      // Assigned through ModeInternal, so construction neither logs nor raises a change. The end
      // mode is fixed at creation.
      ModeInternal = BlockTypes.BLK_TYPE_END;
    }

    /// <summary>Creates a new data object associated with this task line.</summary>
    /// <returns></returns>
    public override INotifyPropertyChanged CreateDataObject()
    {
      // An end-block line carries no settings and has no data object. Its mode lives in the base
      // property.
      return null;
    }
  }
}
