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
  /// member needs the next free bit, 4096.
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
    Offline = 2048
  }
}
