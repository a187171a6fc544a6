using System.Collections.Generic;

namespace TorriMex.Integration.UserComponents.Interfaces
{

    /// <summary>
    /// Provides systemwide service properties
    /// </summary>
    public interface ISystemPropertiesService
    {
        /// <summary>
        /// This method used to access the Studio system properties.
        /// </summary>
        /// <param name="key">
        /// The Studio system property
        /// </param>
        /// <returns>The project's equivalent of this property</returns>
        /// <remarks>May return null in case the project propertie were not found</remarks>
        string GetSystemProperty(string key);
    }

    /// <summary>
    /// Provides access to read-only service-specific properties to UserComponents
    /// </summary>
    public interface IReadOnlyServiceConfiguration
    {
        /// <summary>
        /// Gets the service's name
        /// </summary>
        string ServiceName { get; }

        /// <summary>
        /// Gets all the service properties' keys
        /// </summary>
        IEnumerable<string> GetPropertyKeys { get; }

        /// <summary>
        /// Gets the value of the service property specified by <paramref name="key"/>.
        /// Returns <c>null</c> if no property was found.
        /// </summary>
        /// <param name="key">The key of the property</param>
        /// <returns>The property's value, <c>null</c> if property was not found</returns>
        string GetPropertyValue(string key);

        /// <summary>
        /// Gets the read only resource configuration.
        /// </summary>
        IReadOnlyResourceConfiguration resourceConfiguration { get; }
    }

    /// <summary>
    /// Provides access to read-only resource-specific properties to UserComponents
    /// </summary>
    public interface IReadOnlyResourceConfiguration
    {
        /// <summary>
        /// Gets the resource's name
        /// </summary>
        string ResourceName { get; }

        /// <summary>
        /// Gets all the resource properties' keys
        /// </summary>
        IEnumerable<string> GetPropertyKeys { get; }

        /// <summary>
        /// Gets the value of the resource property specified by <paramref name="key"/>.
        /// Returns <c>null</c> if no property was found.
        /// </summary>
        /// <param name="key">The key of the property</param>
        /// <returns>The property's value, <c>null</c> if property was not found</returns>
        string GetPropertyValue(string key);
    }

    /// <summary>
    /// Provides access to read-only resource-specific properties to UserComponents
    /// </summary>
    public interface IReadOnlyResourceConfigurationEx
    {
        /// <summary>
        /// Gets the resource's project name
        /// </summary>
        string ProjectName { get; }

        /// <summary>
        /// Gets the resource's connector name
        /// </summary>
        string ConnectorName { get; }

    }
}
