namespace TorriMex.Integration.UserComponents.Interfaces
{
    /// <summary>
    /// Interface used to notify a submit form when a property inbound evolks 
    /// the methode invokeServiceHelper should be called.
    /// </summary>
    public interface IPersistUserDataHelper
    {
        /// <summary>
        ///  Id of the helper form the form that previousely registered with
        /// the studio that this ID should be supplied to the IPersistUserDataHelper
        /// methode.
        /// </summary>
        int RenameHelperId { get; }

        /// <summary>
        /// Called when a component has a property changed via an Inbound trigger method.
        /// </summary>
        /// <param name="serviceData">The service configuration data</param>
        void InvokeServiceHelper(IServiceConfigurationChange serviceData);
    }

}
