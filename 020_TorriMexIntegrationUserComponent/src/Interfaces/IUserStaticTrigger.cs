namespace TorriMex.Integration.UserComponents.Interfaces
{
    /// <summary>
    /// User Static Trigger Interface - a trigger that can be executed without initialisation
    /// </summary>
    public interface IUserStaticTrigger
    {
        /// <summary>
        /// Used to validate the trigger's service's configuration. This will be called at run time to make sure that the configuration 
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
