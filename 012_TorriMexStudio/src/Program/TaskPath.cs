using System;
using System.Collections.Generic;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Repositories.Programs;

namespace TorriMex.Studio.Program
{
	/// <summary>
	/// Task headers from the program at index 0 down to the current task at Depth, which is Count -
	/// 1. An empty path has Depth -1, and Root, Program and Last throw on it.
	/// </summary>
	public class TaskPath : List<TaskHeader>
	{
		public TaskPath()
			: base()
		{
		}

		public TaskPath(List<DataElementNode<TaskHeader>> path)
		{
			Clear();
			AddRange(path.ConvertAll((n) => n.Data));
		}

		public TaskPath(IEnumerable<TaskHeader> collection)
			: base(collection)
		{
		}

		public int Depth { get { return Count - 1; } }

		public TaskHeader Root { get { return this[0]; } }

		public void Push(TaskHeader node)
		{
			Add(node);
		}

		public void Push(TaskPath taskPath)
		{
			AddRange(taskPath);
		}

		/// <summary>
		/// Throws on an empty path.
		/// </summary>
		public TaskHeader Pop()
		{
			var lastElement = this[Count - 1];
			RemoveAt(Count - 1);
			return lastElement;
		}

		public TaskHeader Program { get { return this[0]; } }

		public TaskHeader Last { get { return this[Depth]; } }

		public TaskHeader Parent { get { return (Depth > 0) ? this[Depth - 1] : null; } }

		public bool IsProgram { get { return Depth == 0; } }

		public override int GetHashCode()
		{
			int hc = 23;
			foreach (TaskHeader n in this)
			{
				// unchecked lets long paths wrap around instead of throwing in a checked build.
				hc = unchecked(hc * 37 + n.GetHashCode());
			}

			return hc;
		}

		public override bool Equals(Object o)
		{
			if (o == null || (GetType() != o.GetType()))
			{
				return false;
			}
			var other = (TaskPath)o;
			if (Count != other.Count)
			{
				return false;
			}
			for (int i = 0; i < Count; i++)
			{
				if (!this[i].Equals(other[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Gets a prefix of the path of pre-determined length.
		/// </summary>
		/// <param name="prefixLength">Donates the length of the prefix. If the value is 
		/// >= the actual length of the path then the whole path is returned.</param>
		/// <returns>The prefix of the path, or the entire path if the prefixLength is  >= the actual length of the path</returns>
		public TaskPath Prefix(int prefixLength)
		{
			// Works on a copy, so this path is untouched. A 4-entry path with prefixLength 2 keeps
			// entries 0 and 1.
			var prefix = new TaskPath(this);

			if (prefixLength < prefix.Count)
			{
				prefix.RemoveRange(prefixLength, Count - prefixLength);
			}

			return prefix;
		}

		/// <summary>
		/// Compares paths and returns the length of their common prefix. If one or both paths are null then 0 is returned.
		/// </summary>
		/// <param name="path1"></param>
		/// <param name="path2"></param>
		/// <returns></returns>
		public static int OverlappingPrefixLength(TaskPath path1, TaskPath path2)
		{
			if (path1 == null || path2 == null)
			{
				return 0;
			}

			var sz = 0;

			// sz ends at the first mismatch or at the shorter length, so [A,B,C] and [A,B,D] give
			// 2.
			for (sz = 0; sz < path1.Count && sz < path2.Count; sz++)
			{
				if (!path1[sz].Equals(path2[sz]))
				{
					break;
				}
			}

			return sz;
		}
	}
}
