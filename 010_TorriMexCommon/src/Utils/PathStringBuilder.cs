/*
 * Builds a separator-joined path step by step: Push appends a segment after recording the prior
 * length, and Pop, or disposing the handle Push returns, cuts back to it.
 */
using System;
using System.Collections.Generic;

namespace TorriMex.Common.Utils
{
    public class PathStringBuilder
    {
        private string separator;
        private string path = "";
        private Stack<int> pathSegments = new Stack<int>();

        public PathStringBuilder(String separator)
        {
            this.separator = separator;
        }

        public IDisposable Push(string segment)
        {
            // Saving the length before the separator lets Pop drop both. With "/", pushing "a"
            // then "b" gives "a/b", and Pop cuts back to length 1.
            pathSegments.Push(path.Length);
            if (path.Length > 0)
            {
                path += separator;
            }
            path += segment;
            return new DisposalActionCaller(Pop);
        }

        public void Pop()
        {
            if (path.Length == 0)
            {
                return;
            }
            path = path.Substring(0, pathSegments.Pop());
        }

        /// <summary>
        /// Counts pushed segments, not characters.
        /// </summary>
        public int Length
        {
            get
            {
                return pathSegments.Count;
            }
        }

        public override string ToString()
        {
            return path;
        }
    }
}
