/*
 * Declares a table element that also carries a Task, which callers can set.
 */
namespace TorriMex.Studio.Program.Variables
{
	using TorriMex.Studio;
	using TorriMex.Studio.Property;
	using TorriMex.Studio.DataElement;
	using System.Runtime.CompilerServices;

  public interface IVariableItem : ITableElement
  {
    Task Task { get; set; }
  }
}
