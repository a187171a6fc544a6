using System;
using System.Windows.Controls;
using System.Linq;

namespace TorriMex.Integration.UserComponents.Interfaces
{
    // datatypes used when sending data to the component
    //A = Unicode String(UTF8)
    //N = Numeric
    //L = Logical
    //C = ANSI String
    //B = Blob(Byte Array)
    //W = Unicode(UCS2) String
    //D = Date
    //T = Time

    /// <summary>
    /// User Component Interface
    /// </summary>
    public interface IUserComponent
    {
        /// <summary>
        /// Create the user configuration data object
        /// </summary>
        /// <returns> Return a new instance of the data object to be created.</returns>
        object CreateDataObject();

        /// <summary>
        /// Configure the component data to be used.
        /// </summary>
        /// <param name="dataObject">The data to initialize the configuration data.
        /// If the given data object is out-of-date then the data object must be upgraded and returned.</param>
        /// <param name="utils">Interface represents utilities the user component can call</param>
        /// <param name="resourceData">The the resource configuration information</param>
        /// <param name="NavigateTo">Specifies a component and element within the component that will allow navigation to the specified component configler, the component would be opened if not yet open</param>
        /// <param name="configurationChanged">out parameter - call back: return if the component was configured sucessefuly, 
        /// if the passed data is not valid the call back should supply an invalid value.</param>
        /// <returns>true: all info needed for runtime exist already, runtime info can be changed from local filter dialog.
        /// false: needed info for runtime doesnt exist yet - invalidate on exit from doingconfiguration (user cancel or not);
        /// Null - to evaluate on exit from doingConfiguration. (user cancel &lt;- false; user ok &lt;--- last evaluation</returns>
        Nullable<bool> Configure(ref object dataObject, ISDKStudioUtils utils, IReadOnlyResourceConfiguration resourceData, object NavigateTo, out bool configurationChanged);

        /// <summary>
        /// Return the user created schema discription of the output schema.
        /// </summary>
        /// <remarks>
        /// It is assumed that the schema discription has been set updated before calling this method.
        /// The method may query local components properties to initialize the schema discription properties.
        /// </remarks>
        /// <returns>Ruturn a new instance of user created schema discription of the output schema</returns>
        SchemaInfo GetSchema();

        /// <summary>
        /// Check the user component configured data.
        /// </summary>
        /// <param name="data">The data to check.</param>
        /// <param name="resourceData">The data to check. with resource configuration information</param>
        /// <returns>Return an instance of user created checker result. Return null if not checker messages.</returns>
        ICheckerResult Check(ref object data, IReadOnlyResourceConfiguration resourceData);

        /// <summary>
        /// Used to validate the resource's configuration. This will be called at run time to make sure that the configuration 
        /// is still valid.
        /// </summary>
        /// <param name="resourceData">
        /// The user configurable data
        /// This object is exactly the same object that the Configure version got.
        /// </param>
        /// <param name="errorMsg">
        /// In case of an invalid configuration, a meaningfull error message should be set in this parameter.
        /// This message will be presented to the user / written to a log in Studio Console.
        /// </param>
        /// <returns>True in case the data is valid, false otherwise.</returns>
        bool ValidateResource(IReadOnlyResourceConfiguration resourceData, out string errorMsg);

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
        /// <param name="resouceData">The data to updated component members.</param>
        void InvokeResourceHelper(string helperID, IResourceConfiguration resouceData);
    }
}
