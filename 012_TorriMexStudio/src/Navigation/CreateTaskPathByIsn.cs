/*
 * Builds a TaskPath to the subtask whose TaskIsn matches a given number. It searches the program's
 * task header tree, climbs from the match through its parents to the root, and reverses the
 * collected headers.
 */
using System;
using System.Linq;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Program;
using TorriMex.Studio.Repositories.Programs;
using TorriMex.Studio.Utils;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Navigation
{
    /// <summary>
    /// Locates the subtask by isn.
    /// </summary>
    public class CreateTaskPathByIsn : ICreateTaskPathStrategy
    {
        private readonly int subTaskIsn;

        public CreateTaskPathByIsn(int subTaskIsn)
        {
            this.subTaskIsn = subTaskIsn;
        }

        public TaskPath CreateTaskPath(Program.Program program)
        {
            var taskPath = new TaskPath();
            DataElementNode<TaskHeader> currentNode;

            var enumerable = program.TaskHeadersTree.GetTreeEnumerator();
            enumerable.Criteria = node => node.Data.TaskIsn == subTaskIsn;

            // When nothing matches, an OperationCanceledException is thrown whose message uses
            // ToString, for example ISN 7. With duplicate ISNs, only the first match in
            // enumeration order is used.
            if (!enumerable.MoveNext())
            {
                throw new OperationCanceledException("Could not find subtask: " + this);
            }


            // The walk stops at the root, whose Parent is null, or at any parent that is not a
            // DataElementNode<TaskHeader>.
            for (currentNode = enumerable.Current; currentNode != null; currentNode = currentNode.Parent as DataElementNode<TaskHeader>)
            {
                taskPath.Push(currentNode.Data);
            }
            // Headers were pushed leaf first, so reversing gives the same root-first order that
            // CreateTaskPathByPathString pushes in.
            taskPath.Reverse();

            return taskPath;
        }

        public override string ToString()
        {
            return "ISN " + subTaskIsn;
        }
    }
}
