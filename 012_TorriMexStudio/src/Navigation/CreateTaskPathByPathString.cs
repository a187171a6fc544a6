/*
 * Builds a TaskPath from a dot-separated string of one-based child positions. It starts at the
 * root of the program's task header tree and descends one level per number.
 */
using System;
using System.Linq;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Utils;
using TorriMex.Common.ViewModel;

namespace TorriMex.Studio.Navigation
{
    /// <summary>
    /// Creates task path by path.
    /// </summary>
    public class CreateTaskPathByPathString : ICreateTaskPathStrategy
    {
        private readonly string subTaskPath;

        public CreateTaskPathByPathString(string subTaskPath)
        {
            this.subTaskPath = subTaskPath;
        }

        public TaskPath CreateTaskPath(Program.Program program)
        {
            var taskPath = new TaskPath();
            taskPath.Push(program.TaskHeadersTree.Root.Data);
            var stringPath = subTaskPath.Split('.');

            var node = program.TaskHeadersTree.Root;
            foreach (var subTask in stringPath)
            {
                // For the path 2.3 the indexes are 1 then 2, which select the root's second child
                // and then that child's third child, each pushed after the root.
                int index = Int32.Parse(subTask) - 1;
                // Only an index past the last child becomes an OperationCanceledException. A part
                // that is not a number makes Int32.Parse throw a FormatException instead.
                if (node.Children.Count <= index)
                {
                    throw new OperationCanceledException("Could not find subtask: " + this);
                }
                node = node.Children[index];
                taskPath.Push(node.Data);
            }


            return taskPath;
        }

        public override string ToString()
        {
            return "path " + subTaskPath;
        }
    }
}
