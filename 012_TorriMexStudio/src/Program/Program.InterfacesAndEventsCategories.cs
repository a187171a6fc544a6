using System;
using System.ComponentModel;
using com.torrimex.util;

namespace TorriMex.Studio.Program
{
  public interface IClearPropListProperties
  {
    void ClearPropListProperties();
  }

  public interface ITaskElement
  {
    Task Task { get; }
  }

  /// <summary>
  /// Each member below None is a distinct power of two, so values can be OR-ed together; a new
  /// member needs the next free bit, 67108864.
  /// </summary>
  [TypeConverter(typeof(LocalizationEnumConverter))]
  [Flags]
  public enum EventsCategories
  {
    None = 0,
    /// <summary>
    /// AllEvents is its own bit, not the union of the others: Runtime | Navigation never equals or
    /// contains AllEvents.
    /// </summary>
    AllEvents = 1,

    Runtime = 2,
    Navigation = 4,
    Editing = 8,
    Application = 16,
    Task = 32,
    MultiMark = 64,
    UserAction = 128,
    Toolkit = 256,
    Integration = 512,
    Settings = 1024,
    Offline = 2048,

    /// <summary>
    /// Categories that the event pickers filter by and the list lacked; each takes the next
    /// free bit.
    /// </summary>
    Java = 4096,
    ActiveX = 8192,
    RichClient = 16384,
    Native = 32768,
    RestServices = 65536,
    Blaze = 131072,
    Connectivity = 262144,
    NOT_FOR_RICH_CLIENT = 524288,
    PROGRAM = 1048576,
    USER = 2097152,
    RECORD = 4194304,
    REMOTE_CALL = 8388608,
    STANDARD_ACTION = 16777216,
    NOT_SUPPORTED = 33554432
  }
}
