/*
 * Loads function groups and functions from the native wrapper into managed lists. Each constructor
 * gets a pointer to a header structure from StudioDllWrapper and copies it with
 * Marshal.PtrToStructure. It then walks the contiguous array that header points to, converting
 * each element into a FunctionGroup or a Function. All loading happens in the constructors, so
 * each new instance queries the wrapper again.
 */
namespace TorriMex.Studio.Project.InternalFunctions
{
    using TorriMex.Studio.Bridge;
    using TorriMex.Studio.DataElement;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    public class FunctionGroupsCollection
    {
        public List<FunctionGroup> Groups = new List<FunctionGroup>();

        public FunctionGroupsCollection()
        {
            var pFuncGroups = StudioDllWrapper.Instance.GetFunctionGroups();
            var dllElement = (StudioDllWrapper.FunctionGroups)Marshal.PtrToStructure(pFuncGroups, typeof(StudioDllWrapper.FunctionGroups));
            ConvertFromDllElement(dllElement);
        }

        private void ConvertFromDllElement(StudioDllWrapper.FunctionGroups dllElement)
        {
            // A count of zero or less leaves Groups empty.
            for (var i = 0; i < dllElement.count; i++)
            {
                // Element i starts i structure sizes past the start of the array, so with a size
                // of s, element 2 is at groups plus 2s.
                var pFuncGroupDetails = dllElement.groups + (i * Marshal.SizeOf(new StudioDllWrapper.FunctionGroupDetails()));
                var groupDetails = (StudioDllWrapper.FunctionGroupDetails)Marshal.PtrToStructure(pFuncGroupDetails, typeof(StudioDllWrapper.FunctionGroupDetails));
                Groups.Add(InitGroup(groupDetails));
            }
        }

        private FunctionGroup InitGroup(StudioDllWrapper.FunctionGroupDetails groupDetails)
        {
            var group = new FunctionGroup();
            group.ConvertFromDllElement(groupDetails);
            return group;
        }
    }

    public class FunctionsCollection
    {
        /// <summary>
        /// Every entry is a Function, although the list is typed by the ITableElement interface.
        /// </summary>
        public List<ITableElement> Functions { get; private set; }

        public FunctionsCollection()
        {
            Functions = new List<ITableElement>();

            var pFunctionsInfo = StudioDllWrapper.Instance.GetFunctionDetails();
            var dllElement = (StudioDllWrapper.FunctionsInfo)Marshal.PtrToStructure(pFunctionsInfo, typeof(StudioDllWrapper.FunctionsInfo));
            ConvertFromDllElement(dllElement);
        }

        private void ConvertFromDllElement(StudioDllWrapper.FunctionsInfo dllElement)
        {
            for (var i = 0; i < dllElement.functionsCount; i++)
            {
                // This uses the same stride arithmetic as for groups, with the FunctionDetails
                // size.
                var pFunctionDetails = dllElement.functions + (i * Marshal.SizeOf(new StudioDllWrapper.FunctionDetails()));
                var functionDetails = (StudioDllWrapper.FunctionDetails)Marshal.PtrToStructure(pFunctionDetails, typeof(StudioDllWrapper.FunctionDetails));
                Functions.Add(InitFunction(functionDetails));
            }
        }

        private Function InitFunction(StudioDllWrapper.FunctionDetails functionDetails)
        {
            var function = new Function();
            function.ConvertFromDllElement(functionDetails);
            return function;
        }
    }
}
