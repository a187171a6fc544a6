/*
 * Returns the DataElementCollection belonging to a given task.
 */
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Program
{
	public delegate DataElementCollection CollectionDelegate(Task task);
}
