/*
 * Orders function table elements by name so that function lists come out alphabetical; both
 * arguments must be Function instances.
 */
using System;
using System.Collections.Generic;

using TorriMex.Studio.DataElement;
using TorriMex.Studio.Project.InternalFunctions;

namespace TorriMex.Studio.Program.Expressions
{
    internal class FunctionComparer : IComparer<ITableElement>
    {
        #region IComparer<ITableElement> Members

        public int Compare(ITableElement obj1, ITableElement obj2)
        {
            Function function1 = (Function)obj1;
            Function function2 = (Function)obj2;
            // A null name sorts before any named function and two null names compare equal; named
            // functions use String.CompareTo, which compares by the current culture.
            if (function1.Name == null)
                if (function2.Name != null)
                    return -1;
                else
                    return 0;
            else if (function2.Name == null)
                return 1;
            else
                return function1.Name.CompareTo(function2.Name);
        }

        #endregion
    }
}
