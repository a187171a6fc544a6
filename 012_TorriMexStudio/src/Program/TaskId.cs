/*
 * Identifies a component inside a task by program Isn, subtask Isn and component global Isn, with
 * value equality and hashing over all three, so instances can serve as dictionary or set keys.
 */
using System;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Program
{
	[Serializable]
	public class TaskId
	{
		public readonly int programIsn;
		public readonly int subtaskIsn;
		public int ComponentGlobalIsn { get; set; }

		public TaskId(TaskHeader header, int componentGlobalIsn) : this(header.Isn, header.TaskIsn, componentGlobalIsn) { }

		public TaskId(int programIsn, int subtaskIsn, int componentGlobalIsn)
		{
			this.programIsn = programIsn;
			this.subtaskIsn = subtaskIsn;
			ComponentGlobalIsn = componentGlobalIsn;
		}

		public override bool Equals(Object obj)
		{
			var other = obj as TaskId;
			if (other == null)
				return false;
			return other.programIsn == programIsn && other.subtaskIsn == subtaskIsn && other.ComponentGlobalIsn == ComponentGlobalIsn;
		}

		public override int GetHashCode()
		{
			// The three parts are folded with seed 23 and factor 37, so 1, 2, 3 gives
			// ((851+1)*37+2)*37+3 = 1166465; because ComponentGlobalIsn is settable, changing it
			// on a stored key changes its hash.
			return ((23 * 37 + programIsn) * 37 + subtaskIsn) * 37 + ComponentGlobalIsn;
		}

		public override string ToString()
		{
			return string.Format("ComponentGlobalIsn={0} ProgramIsn={1} SubTaskIsn={2}", ComponentGlobalIsn, programIsn, subtaskIsn);
		}

		public bool IsPartOfMainProgram()
		{
			return programIsn == Task.MAIN_PROG_ISN;
		}
	}
}
