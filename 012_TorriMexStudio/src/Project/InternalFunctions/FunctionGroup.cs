namespace TorriMex.Studio.Project.InternalFunctions
{
    using TorriMex.Studio.Bridge;
    using TorriMex.Studio.Utils;

    /// <summary>
    /// A named function group. Its name is read as ANSI text, unlike function descriptions, which
    /// are Unicode.
    /// </summary>
    public class FunctionGroup
    {
        public string Name { get; private set; }
        public int GroupFlag { get; private set; }

        /// <summary>
        /// Initializes the group based on the received Dll element
        /// </summary>
        public void ConvertFromDllElement(StudioDllWrapper.FunctionGroupDetails dllElement)
        {
            Name = MarshalObject.UnmarshalAndFreeAnsi(dllElement.name);
            GroupFlag = dllElement.groupFlag;
        }
    }
}
