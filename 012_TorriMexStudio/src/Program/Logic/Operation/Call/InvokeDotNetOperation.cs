using TorriMex.Studio.Property;
using System.Collections.Generic;

namespace TorriMex.Studio.Program.Logic.Operation.Call
{
  /// <summary>
  /// Invocation of a .NET method, with call mode DOTNET.
  /// </summary>
  public class InvokeDotNetOperation : InvokeOperation
  {
    /// <summary>
    /// Shared by all instances. Unlike COM, it shows a .NET snippet and has no COM option, element,
    /// value or return code.
    /// </summary>
    private static readonly HashSet<PropType> properties = new HashSet<PropType>()
    {
      PropType.FlowMode,
      PropType.FlowDirection,
      PropType.Condition,
      PropType.DotnetSnippet,
      PropType.Parameters,
      PropType.ComReturnValue
    };

    /// <summary>
    /// Returns a table that decides what properties are displayed in the properties table. Value of PropertyType with HashSet denotes that it's visible.
    /// </summary>
    public override HashSet<PropType> VirtualPropertiesPartialCollection
    {
      get
      {
        return properties;
      }
    }

    public InvokeDotNetOperation(Task task, com.torrimex.util.BrkLevel breakLevel) : base(task, breakLevel)
    {
    }

    public override com.torrimex.util.CallOperationMode CallOperationMode
    {
      get
      {
        return com.torrimex.util.CallOperationMode.DOTNET;
      }
    }
  }
}
