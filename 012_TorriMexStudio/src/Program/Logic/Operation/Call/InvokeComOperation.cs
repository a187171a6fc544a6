using System.Collections.Generic;
using TorriMex.Studio.Property;
using System;
using com.torrimex.util;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Program.Logic.Operation.Call
{
  /// <summary>
  /// COM-object invocation operation
  /// </summary>
  public class InvokeComOperation : InvokeOperation
  {
    public InvokeComOperation(Task task, BrkLevel breakLevel) : base(task, breakLevel)
    {
      // ComOption stays Unspecified until it is set or read from the native item.
      ComOption = CallComOption.Unspecified;
    }

    /// <summary>
    /// Gets or Sets the Com-Option over the class
    /// </summary>
    [Utils.PropertyUsedInHashCode]
    public CallComOption ComOption { get; set; }

    /// <summary>
    /// Gets or Sets which Com-Element is used within the class
    /// </summary>
    [Utils.PropertyUsedInHashCode]
    public string ComElement { get; set; }

    /// <summary>
    /// Gets or Sets the Com-Value
    /// </summary>
    [Utils.PropertyUsedInHashCode]
    public string ComValue { get; set; }

    /// <summary>
    /// Gets or Sets the returnValue of the Com-element as a String
    /// </summary>
    [Utils.PropertyUsedInHashCode]
    public string ReturnCode { get; set; }

    /// <summary>
    /// Gets whether a description is set.
    /// </summary>
    [Utils.PropertyUsedInHashCode]
    public bool DescIsSet
    {
      // True for any non-null, non-empty description. Because it takes part in the hash code,
      // editing the description changes the hash.
      get { return !string.IsNullOrEmpty(Description); }
    }

    /// <summary>
    /// Static and shared by all instances, so it must not be modified. It lists the properties
    /// shown for a COM invoke.
    /// </summary>
    private static readonly HashSet<PropType> properties = new HashSet<PropType>()
    {
      PropType.FlowMode,
      PropType.FlowDirection,
      PropType.Condition,
      PropType.ComOption,
      PropType.ComElement,
      PropType.Parameters,
      PropType.ComValue,
      PropType.ComReturnValue,
      PropType.ReturnCode
    };
    public override HashSet<PropType> VirtualPropertiesPartialCollection
    {
      get
      {
        return properties;
      }
    }

    public override CallOperationMode CallOperationMode
    {
      get
      {
        return CallOperationMode.COM;
      }
    }

    public override void ConvertFromDllElement(StudioDllWrapper.CALL_OPERATION_ITEM dllElement)
    {
      // The COM-specific fields are read before the base conversion fills the common call fields.
      ComOption = (CallComOption)dllElement.comOption;
      ComElement = Utils.MarshalObject.UnmarshalAndFreeAnsi(dllElement.comElement);
      base.ConvertFromDllElement(dllElement);
    }
  }
}
