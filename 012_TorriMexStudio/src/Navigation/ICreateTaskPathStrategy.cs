/*
 * Strategy that builds a TaskPath for a given program.
 */
using TorriMex.Studio.Program;

namespace TorriMex.Studio.Navigation
{
	public interface ICreateTaskPathStrategy
	{
		TaskPath CreateTaskPath(Program.Program program);
	}
}
