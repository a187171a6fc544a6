namespace TorriMex.Integration.UserComponents.Interfaces
{
    /// <summary>
    /// Provides access to the DSU
    /// </summary>
    public interface IComponentServicesProvider
    {
        /// <summary>
        /// Gets the ISystemPropertiesService object
        /// </summary>
        /// <returns></returns>
        ISystemPropertiesService GetSystemPropertiesService();
    }
}
