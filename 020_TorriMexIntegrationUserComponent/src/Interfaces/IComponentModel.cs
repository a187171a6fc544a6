namespace TorriMex.Integration.UserComponents.Interfaces
{
    /// <summary>
    /// Provides access to service-specific properties to UserComponents
    /// </summary>
    public interface IServiceConfiguration: IReadOnlyServiceConfiguration
    {
        /// <summary>
        /// Create a new object that allows writing to the model
        /// </summary>
        /// <returns>A new writer object</returns>
        IResourceConfigurationWriter BeginEditing();
    }

    /// <summary>
    /// Provides access to service-specific properties to UserComponents
    /// </summary>
    public interface IServiceConfigurationChange : IReadOnlyServiceConfiguration
    {
        /// <summary>
        /// Gets the property value before the last change
        /// </summary>
        /// <returns> <see cref="ValueChange"/>ValueChange</returns>
        ValueChange GetPropertyValueChange(string key);


        /// <summary>
        /// Gets an object for managing artifact changes (files &amp; folder).
        /// The actions are executed only if the modification were approved
        /// </summary>
        ArtifactsDescription Artifacts { get; }

        /// <summary>
        /// Gets the oldest service name since last save.
        /// If there was no service name changes this property will return the current name
        /// </summary>
        string OldServiceName { get; }

        /// <summary>
        /// Gets a value indicating if this is the first time a call is made to the model in the current transaction,
        /// i.e. the service was just saved or reloaded from disk. This allows this object to be passed back to IUserTrigger.InvokeServiceHelper.
        /// </summary>
        bool IsInitialCall { get;}
    }

    /// <summary>
    /// Provides access to resource-specific properties to UserComponents
    /// </summary>
    public interface IResourceConfiguration: IReadOnlyResourceConfiguration
    {
        /// <summary>
        /// Create a new object that allows writing to the model
        /// </summary>
        /// <returns>A new writer object</returns>
        IResourceConfigurationWriter BeginEditing();
    }

    /// <summary>
    /// Provides write access to service-specific properties to UserComponents
    /// </summary>
    public interface IResourceConfigurationWriter: System.IDisposable
    {
        /// <summary>
        /// Sets the value of the service property specified by <paramref name="key"/>
        /// </summary>
        /// <param name="key">The key of the property <paramref name="value"/></param>
        /// <param name="value">The service's property value</param>
        void SetPropertyValue(string key, string value);


        /// <summary>
        /// Notifies the system that property values or file/folder artifacts were changed
        /// </summary>
        void AcceptChanges();
    }
}
