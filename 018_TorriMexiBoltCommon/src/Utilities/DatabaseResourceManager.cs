namespace Torrimex.iBolt.Common.Utilities
{
    /// <summary>
    /// The connection to a project's database resource, found by the resource's name
    /// (IComponentStudioUtils.GetDataBaseResourceManager).
    /// </summary>
    public class DatabaseResourceManager
    {
        public DatabaseResourceManager(string resourceName)
        {
            ResourceName = resourceName;
        }

        public string ResourceName { get; private set; }
    }
}
