namespace TorriMex.Integration.UserComponents.Interfaces
{
    /// <summary>
    /// Provides the metadata needed to match between the user component's model and ComponentModel 
    /// with the same TypeId, even if the version differs.
    /// </summary>
    public interface IModelProviderMetadata
    {
        /// <summary>
        /// Gets the component's model. Must be unique across all components in studio, and the same for all versions of a component
        /// </summary>
        int TypeId { get; }
    }

    /// <summary>
    /// Provides resource-specific properties as UserComponents.Model objects to UserComponents
    /// </summary>
    public interface IResourceModelProvider
    {
        /// <summary>
        /// Create a new model object
        /// </summary>
        /// <returns>The new model object</returns>
        object CreateModel(IReadOnlyResourceConfiguration resourceConfiguration);
    }

    /// <summary>
    /// Provides service-specific properties as UserComponents.Model objects to UserComponents
    /// </summary>
    public interface IServiceModelProvider
    {
        /// <summary>
        /// Create a new model object
        /// </summary>
        /// <returns>The new model object</returns>
        object CreateModel(IReadOnlyServiceConfiguration serviceConfiguration);
    }
}
