using System;

namespace TorriMex.Integration.UserComponents.Interfaces
{
    /// <summary>
    /// User Trigger Component Interface
    /// </summary>
    public interface IUserTriggerComponent
    {

        /// <summary>
        /// Create the component configuration object.
        /// </summary>
        /// <returns>A new instance of the data object to be created.</returns>
        object CreateDataObject();

           /// <summary>
        /// Configure the trigger data to be used.
        /// </summary>
        /// <param name="dataObject">The data to initialize the configuration data.
        /// If the given data object is out-of-date then the data object must be upgraded and returned.</param>
        /// <param name="utils">Interface represents utilities the trigger component can call</param>
        /// <param name="serviceData">The service configuration information</param>
        /// <param name="navigateTo">Specifies a component and element within the component that will allow navigation to the specified component configler, the component would be opened if not yet open</param>
        /// <param name="configurationChanged">out parameter - call back: return if the component was configured sucessefuly, 
        /// if the passed data is not valid the call back should supply an invalid value.</param>
        /// <returns>Return value irrelvant.</returns>
        Nullable<bool> Configure(ref object dataObject, ISDKStudioUtils utils, IReadOnlyServiceConfiguration serviceData, object navigateTo, out bool configurationChanged);

        /// <summary>
        /// Check the component configured data.
        /// </summary>
        /// <param name="data">The configuration object the component to use.</param>
        /// <param name="serviceData">Some API's may need the service configuration before performing the check</param>
        /// <returns>Return an instance of user created checker result. Return null if not checker messages.</returns>
        ICheckerResult Check(ref object data, IReadOnlyServiceConfiguration serviceData);

        /// <summary>
        /// Used to validate the service's configuration. This will be called at run time to make sure that the configuration 
        /// is still valid.
        /// </summary>
        /// <param name="serviceData">
        /// The user configurable data
        /// This object is exactly the same object that the Configure version got.
        /// </param>
        /// <param name="errorMsg">
        /// In case of an invalid configuration, a meaningfull error message should be set in this parameter.
        /// This message will be presented to the user / written to a log in Studio Console.
        /// </param>
        /// <returns>True in case the data is valid, false otherwise.</returns>
        bool ValidateService(IReadOnlyServiceConfiguration serviceData, out string errorMsg);

        /// <summary>
        /// Called when an event requesting invokation of a helper method occurs.
        /// Will be called when the external interface tools are used to send the helper method that were created when the java was created.
        /// These are used to allow direct interaction with form input fields.
        /// </summary>
        /// <remarks>
        /// If a component needs a helper form it has to associate between the org.eclipse.ui.IViewPart object and the helperID
        /// Than the component needs to initialize the html form (resources\html\JSKnownMethods.js) with the
        /// (MagicJS).ExternalInterface.setCallback that is available on startup browser show.
        /// 
        /// </remarks>
        /// <param name="helperID">Indicate the requested helper form, obtained the helper form with org.eclipse.ui.IViewPart.getSite().getId().</param>
        /// <param name="serviceData">The data to updated component members.</param>
        void InvokeServiceHelper(string helperID, IServiceConfiguration serviceData);
    }
}
