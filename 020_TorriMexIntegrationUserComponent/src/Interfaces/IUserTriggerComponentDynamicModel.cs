namespace TorriMex.Integration.UserComponents.Interfaces
{
    /// <summary>
    /// Provides ability to upgrade the existing model without comile the user code.
    /// </summary>
    public interface IUserTriggerComponentDynamicModel
    {
        /// <summary>
        /// Upgrades the passed data object into a new model.
        /// </summary>
        /// <param name="dataObject">The data to be upgraded.</param>
        /// <returns>The upgraded object or the passed object is the passed object is the latest model.</returns>
        object UpgradeDataObject(object dataObject);
    }
}
