/*
 * Builds the read-only, name-sorted list of functions offered for a task: the task's user
 * functions, plus the built-in functions that the task kind supports and that no user function
 * shadows. The list is filled once in the constructor; every editing member either throws
 * NotSupportedException or reports no support.
 */
using System.Collections.Generic;
using System;

using com.torrimex.util;

using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Navigation;
using TorriMex.Studio.Project;
using TorriMex.Studio.Project.InternalFunctions;
using TorriMex.Studio.Program.UserFunctions;

namespace TorriMex.Studio.Program.Expressions
{
    internal class FunctionsManager : TaskMultipleElementManager
    {
        public FunctionsManager(Task Task)
            : base(Task, DataElement.DllObjectType.None)
        {
            dataElementCollection = new DataElementCollectionManaged(Log);

            var functions = new List<ITableElement>();
            var functionNames = new HashSet<string>();

            // Retrieve all userfunction related items and fill the userfunction names set.
            var userFunctionsManager = new UserFunctionsManager(Task);
            // User functions are copied into the list before their manager is closed.
            functions.AddRange(userFunctionsManager.DataElementCollection.Items);
            userFunctionsManager.Close();

            // Names are lowercased so a built-in function is hidden by a user function whose name
            // differs only in case, e.g. a user function named Len hides a built-in LEN.
            foreach (Function function in functions)
                functionNames.Add(function.Name.ToLower());

            // Retrieve the normal functions and check for applicability and if it isn't already added as userfunction.
            foreach (Function function in ProjectManager.Instance.FunctionsManager.FunctionsCollection.Functions)
            {
                if (ShouldShowFunction(functionNames, function))
                {
                    functions.Add(function);
                }
            }

            // Sort all functions
            functions.Sort(new FunctionComparer());
            // Sorting happens before insertion, so the collection receives the items in
            // FunctionComparer order, with null names first.
            functions.ForEach(x => dataElementCollection.AddItem(x));
        }

        private bool ShouldShowFunction(HashSet<string> userFunctionNames, Function function)
        {
            // Each check drops a function whose mask marks it unsupported for this task kind.
            // Browser, rich-client and web-client tasks use their own flag, online tasks drop
            // PrintMask functions, and BatchMask functions are dropped for online tasks and for
            // batch tasks other than the main program.
            if (Task.IsTaskRichClient && function.Mask.HasFlag(ItemMasks.NRC))
                return false;
            if (Task.IsTaskBrowser && function.Mask.HasFlag(ItemMasks.NB))
                return false;
            if (Task.IsTaskWebClient && function.Mask.HasFlag(ItemMasks.NWC))
                return false;
            if (Task.IsTaskOnLine && function.Mask.HasFlag(ItemMasks.PrintMask))
                return false;
            if ((Task.IsTaskOnLine || (!Task.IsMainProgram && Task.IsTaskBatch)) && function.Mask.HasFlag(ItemMasks.BatchMask))
                return false;
            // Checked last, against the lowercased user function names collected in the
            // constructor.
            if (userFunctionNames.Contains(function.Name.ToLower()))
                return false;

            return true;
        }

       private List<ItemInfo> FillFunctionsCollection(ICollection<ITableElement> functions)
        {
            List<ItemInfo> retVal = new List<ItemInfo>();

            foreach (Function function in functions)
            {
                retVal.Add(new ItemInfo(function.GroupFlags, 0, function.Name, function.Description, function.Mask)
                    );
            }

            return retVal;
        }

       #region TaskMultipleElementManager Members

       protected override NavigationHintBase NavigationHint
       {
            get
            {
                // The list is read-only, so navigation, line creation, deletion and committing are
                // rejected with NotSupportedException.
                throw new NotSupportedException();
            }
        }

        internal override ITableElement CreateLine(InsertLocation insertLocation, ITableElement o)
        {
            throw new NotSupportedException();
        }

        internal override bool CanDeleteLine(ITableElement CurrentItem)
        {
            throw new NotSupportedException();
        }

        internal override System.Type ElementType
        {
            // Both user and built-in items are handled as Function elements.
            get { return typeof(Function); }
        }

        public override void CommitChanges(object currentEdit)
        {
            throw new NotSupportedException();
        }

        public override bool SupportJumpToRow()
        {
            return false;
        }

        #endregion

    }
}
