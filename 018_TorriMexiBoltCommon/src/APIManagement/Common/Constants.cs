/*
 * Shared string literals for the API management code in this assembly: result and yes/no words,
 * runtime and config labels, the settings file name, URL scheme prefixes, the JSON content type,
 * template file names, HTTP verbs, the Authorization header name and a save prompt.
 */
namespace Torrimex.iBolt.Common.APIManagement.Common
{
    internal class Constants
    {
        /// <summary>
        /// Being const, each value is built into the calling code, and internal keeps every caller
        /// inside this assembly, so rebuilding it picks up any change.
        /// </summary>
        internal const string Success = "Success";
        internal const string Error = "Error";
        internal const string Yes = "Yes";
        internal const string No = "No";
        internal const string Runtime = "Runtime";
        internal const string Config  = "Config";
        internal const string APIConfigFileName = "APIManagementSettings.xml";
        /// <summary>
        /// Both scheme prefixes already end in "://", so a host name goes straight after them with
        /// no separator.
        /// </summary>
        internal const string http="http://";
        internal const string https="https://";
        internal const string ContentType="application/json";       
        internal const string AuthToken_CreateKey = "AuthToken_CreateKey.tpl";
        internal const string BasicAuth_CreateKey = "BasicAuth_CreateKey.tpl";
        internal const string Studio = "Studio";
        internal const string Templates = "Templates";
        internal const string APIManagement = "API Management";
        internal const string Nokey_TykDefinition = "Nokey_TykDefinition.tpl";
        internal const string Basic_TykDefinition = "Basic_TykDefinition.tpl";
        internal const string AuthToken_TykDefinition = "AuthToken_TykDefinition.tpl";
        internal const string create_policy = "create_policy.tpl";
        internal const string GET = "GET";
        internal const string POST = "POST";
        internal const string PUT = "PUT";
        internal const string DELETE = "DELETE";
        internal const string Authorization = "Authorization";
        internal const string Service = "Service";
        internal const string CloseWindowMsg = "Do you want to save the changes that you made?";
        internal const string Create_Metadata = "Create_Metadata.tpl";      
    }
}
