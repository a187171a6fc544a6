/*
 * Loads the function groups and then the functions from the native wrapper when constructed, and
 * keeps both collections for later use.
 */
namespace TorriMex.Studio.Project.InternalFunctions
{
    public class InternalFunctionsManager
    {
        public FunctionGroupsCollection FunctionGroupsCollection { get; private set; }
        public FunctionsCollection FunctionsCollection { get; private set; }

        public InternalFunctionsManager()
        {
            FunctionGroupsCollection = new FunctionGroupsCollection();
            FunctionsCollection = new FunctionsCollection();
        }
    }
}
