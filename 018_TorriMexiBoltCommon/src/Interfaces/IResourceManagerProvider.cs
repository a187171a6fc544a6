using System.Resources;

namespace Torrimex.iBolt.Common.Interfaces
{
    /// <summary>
    /// Gives the resource manager that holds the localized texts of a type's properties.
    /// </summary>
    public interface IResourceManagerProvider
    {
        ResourceManager GetResourceManager();
    }
}
