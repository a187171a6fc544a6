namespace TorriMex.Studio.Program.Logic.Operation
{
  using com.torrimex.util;
  using TorriMex.Studio.Program.TaskItem;
  using System.ComponentModel;
  using System.Windows;

  /// <summary>A logic operation that marks the beginning of a block.</summary>
  public class LogicBeginBlockOperation : LogicBlockOperation
  {
    /// <summary>Initializes a new instance of the <see cref="LogicBeginBlockOperation"/> class.</summary>
    /// <param name="task">The task.</param>
    /// <param name="parentTaskLine">The parent task line.</param>
    /// <param name="flw">The flw.</param>
    /// <param name="headerIsn">The header isn.</param>
    public LogicBeginBlockOperation(Task task, TaskLine parentTaskLine, Flw flw, int headerIsn) : base(task, parentTaskLine, flw, headerIsn)
    {
    }

    /// <summary>Gets the block.</summary>
    public Block Block
    {
      // The cast assumes the data object is the Block made by CreateDataObject. If the data object
      // is null, Block is null and reading Mode throws.
      get { return (Block) dataObject; }
    }

    /// <summary>Creates the data object.</summary>
    /// <returns></returns>
    public override INotifyPropertyChanged CreateDataObject()
    {
      return new Block(Task);
    }

    /// <summary>
    /// Keeps the mode in the Block data object instead of the base auto-property, so the mode
    /// travels with the line's data.
    /// </summary>
    protected override BlockTypes ModeInternal
    {
      get { return Block.Mode; }
      set { Block.Mode = value; }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is a parent operation. Such operation has
    /// children (operations), like an If block or a loop block.
    /// </summary>
    public override bool IsParentOperation
    {
      get
      {
        // Only If and Loop blocks own child operations. Else and other block kinds are not
        // parents.
        return Mode == BlockTypes.BLK_TYPE_IF || Mode == BlockTypes.BLK_TYPE_LOOP;
      }
    }

    /// <summary>
    /// Gets if the expander for the BeginBlock operation should be visible within the TaskEditor.
    /// The expander is hidden if the BeginBlock is an Else block.
    /// </summary>
    public Visibility IsExpanderVisible
    {
      get
      {
        // Hidden, unlike Collapsed, keeps the expander's layout space reserved on Else lines.
        if(Mode == BlockTypes.BLK_TYPE_ELSE)
          return Visibility.Hidden;
        else
          return Visibility.Visible;
      }
    }

    /// <summary>Gets the type of the property list model.</summary>
    /// <value>The type of the property list model.</value>
    public override TorriMex.Studio.Property.ModelType PropertyListModel
    {
      get
      {
        return TorriMex.Studio.Property.ModelType.TaskruleBlock;
      }
    }
  }
}
