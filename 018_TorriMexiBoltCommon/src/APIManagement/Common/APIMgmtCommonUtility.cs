/*
 * Publishes integration endpoints to an API management dashboard and keeps the local settings
 * needed to reach it. Settings live in Runtime/Config/APIManagementSettings.xml under an
 * installation path. The loaders deserialize that file and decrypt AdminAuthID;
 * SaveOrUpdateAPISettings encrypts AdminAuthID, policy IDs and key IDs before writing. The
 * dashboard methods load those settings, build the base address with GetDashboardURL, fill JSON
 * templates from Studio/Templates/API Management and send them with DashboardAuthID as the
 * Authorization header. Policy and key calls take API, policy and key IDs returned by earlier
 * calls, and results come back as "Success"/"Error" strings or as ResultModel objects from
 * GetResult.
 */
using Torrimex.iBolt.Common.APIManagement.APISettings;
using Torrimex.iBolt.Common.APIManagement.Model;
using Torrimex.iBolt.Common.APIManagement.ViewModel;
using Torrimex.iBolt.Common.Logger;
using Torrimex.iBolt.Common.Resources;
using Torrimex.iBolt.Common.Services;
using Torrimex.iBolt.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Serialization;

namespace Torrimex.iBolt.Common.APIManagement.Common
{
    /// <summary>
    /// None of the methods reads or writes instance state, so a new instance can be created per
    /// call. Each method that encrypts or decrypts passes the static EncryptionKeySeed to
    /// EncryptionService.GetRealKey. As a result, AdminAuthID and every stored policy and key ID
    /// are encrypted and decrypted with a key derived from this one seed.
    /// </summary>
    public class APIMgmtCommonUtility
    {
        /// <summary>
        /// Key material for the settings encryption (placeholder, supply the real value)
        /// </summary>
        private static readonly byte[] EncryptionKeySeed = new byte[20];

        /// <summary>
        /// property to save poilcy Json model
        /// </summary>
        public object PoilcyModel { get; private set; }

        /// <summary>
        /// Method to Create Default API settings config file if file not exist in installation folder
        /// and save the default information for API settings.
        /// </summary>
        /// <returns>Return result as Success/Error</returns>
        public string CreateDefaultConfigFile()
        {
            // The result starts as "Error", so any exception before the write finishes returns it.
            // Only reaching the end of the using block sets "Success".
            string result = "Error";
            //Create the default xml schema with all the values set to empty and save into file with name APISettings so that the file can be loaded whenever Settings button is clicked.
            try
            {
                // The installation folder comes from the static PubishAPIHelper._installationPath,
                // not from a parameter, so that value must be set before this call. The loaders
                // find the same file only when they are given the same folder.
                string configPath = Path.Combine(PubishAPIHelper._installationPath, "Runtime", "Config");
                string APIPath = Path.Combine(configPath, "APIManagementSettings.xml");
                // The Runtime/Config folder is created on demand, so this works on a fresh
                // installation where only the installation root exists.
                if (!Directory.Exists(configPath))
                {
                    Directory.CreateDirectory(configPath);
                }
                // File.CreateText truncates an existing file. Calling this on a configured
                // installation therefore replaces every saved setting, including the encrypted
                // AdminAuthID and AuthPolicy entries, with the default model.
                using (TextWriter writer = File.CreateText(APIPath))
                {
                    APIMgmtSettingsViewModel apiModel = new APIMgmtSettingsViewModel();
                    XmlSerializer serializer = new XmlSerializer(typeof(APIMgmtSettingsViewModel));
                    var _fileInfo = new FileInfo(APIPath);
                    _fileInfo.Refresh();
                    _fileInfo.IsReadOnly = false;
                    _fileInfo.Refresh();
                    // A freshly constructed view model is serialized, so the file holds whatever
                    // defaults its constructor and initializers give. AdminAuthID is not encrypted
                    // here because nothing has been set yet.
                    serializer.Serialize(writer, apiModel);
                    writer.Close();
                    writer.Dispose();
                    result = "Success";
                    apiModel = null;
                }
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return result;
            }
        }

        /// <summary>
        /// Method to Load the default API settings template and returns deserialized info as APIMgmtSettingsViewModel.
        /// </summary>
        /// <returns>APIMgmtSettingsViewModel</returns>
        public APIMgmtSettingsViewModel LoadAPISettingsXMLTemp(string installationPath)
        {
            // Returns null both when the file is missing and when reading, deserializing or
            // decrypting fails, so callers cannot tell these cases apart. Failures are only
            // logged. The body matches the static LoadAPISettingsXMLForURL.
            try
            {
                //Load template from API Settings xml file. If file not found return empty model
                byte[] _desKey = EncryptionService.GetRealKey(EncryptionKeySeed);
                string APIPath = Path.Combine(installationPath, "Runtime", "Config", "APIManagementSettings.xml");
                if (File.Exists(APIPath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(APIMgmtSettingsViewModel));
                    TextReader reader = new StreamReader(APIPath);

                    // The whole file is deserialized into the view model, including the AuthPolicy
                    // list. The key and policy IDs in that list stay in their stored encrypted
                    // Base64 form in the returned model.
                    var apiModel = (APIMgmtSettingsViewModel)serializer.Deserialize(reader);

                    // AdminAuthID is stored as Base64 of the encrypted text written by
                    // SaveOrUpdateAPISettings. It is first turned back from Base64 and then
                    // decrypted with the seed-derived key, so the returned model holds the plain
                    // value. An empty value is left as it is.
                    if (!string.IsNullOrEmpty(apiModel.AdminAuthID))
                    {
                        string value = Utils.Base64ToText(apiModel.AdminAuthID);
                        EncryptionService _encryptionService = new EncryptionService();
                        string decyptValue = _encryptionService.Decrypt(value, true, _desKey);
                        apiModel.AdminAuthID = decyptValue;
                    }
                    reader.Close();
                    reader.Dispose();
                    return apiModel;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Method to Load the API settings template and returns deserialized info as APIMgmtSettingsViewModel
        /// </summary>
        /// <returns>APIMgmtSettingsViewModel</returns>
        public static APIMgmtSettingsViewModel LoadAPISettingsXMLForURL(string installationPath)
        {
            // Every dashboard method in this class gets its settings through this static loader.
            // When it returns null, a caller's first property access throws. Most callers catch
            // that and report an error, but GetDashboardURL and GetGatewayURL have no catch of
            // their own.
            try
            {
                //Load template from API Settings xml file. If file not found return empty model
                byte[] _desKey = EncryptionService.GetRealKey(EncryptionKeySeed);
                string APIPath = Path.Combine(installationPath, "Runtime", "Config", "APIManagementSettings.xml");
                if (File.Exists(APIPath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(APIMgmtSettingsViewModel));
                    TextReader reader = new StreamReader(APIPath);

                    var apiModel = (APIMgmtSettingsViewModel)serializer.Deserialize(reader);

                    // The decoding reverses the encoding in SaveOrUpdateAPISettings: Base64 back
                    // to the encrypted text, then decryption. The model passed to callers
                    // therefore carries the usable AdminAuthID, while AuthPolicy IDs remain
                    // encrypted.
                    if (!string.IsNullOrEmpty(apiModel.AdminAuthID))
                    {
                        string value = Utils.Base64ToText(apiModel.AdminAuthID);
                        EncryptionService _encryptionService = new EncryptionService();
                        string decyptValue = _encryptionService.Decrypt(value, true, _desKey);
                        apiModel.AdminAuthID = decyptValue;
                    }
                    reader.Close();
                    reader.Dispose();
                    return apiModel;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Method to Save API Management settings to config file based on the parameters passed.
        /// </summary>
        /// <param name="viewModel">API Management ViewModel</param>
        /// <param name="authMode">Required to update the Key and Policy ID for the authentication mode</param>
        /// <param name="policyID">Required to update the policy ID for the authentication mode</param>
        /// <param name="keyID">Required to update the key ID for the authentication mode</param>
        /// <returns>Retun result as Success/Error</returns>
        public string SaveOrUpdateAPISettings(APIMgmtSettingsViewModel viewModel, string authMode, string policyID, string keyID)
        {
            // Writes the whole model to the settings file and changes the passed model in place.
            // AdminAuthID and the new policy and key IDs are replaced by their encrypted Base64
            // forms. The model should therefore carry a plain AdminAuthID, such as one returned by
            // the loaders. Passing the same object a second time encrypts the already-encrypted
            // value again.
            string result = "Error";
            try
            {
                // Like CreateDefaultConfigFile, this uses the static
                // PubishAPIHelper._installationPath. The folder is not created here, so when the
                // file is missing the Runtime/Config folder must already exist for the create
                // branch to succeed.
                string APIPath = Path.Combine(PubishAPIHelper._installationPath, "Runtime", "Config", "APIManagementSettings.xml");
                //Get Encryption key
                byte[] _desKey = EncryptionService.GetRealKey(EncryptionKeySeed);
                EncryptionService _encryptionService = new EncryptionService();
                //Encrypt API Auth ID
                if (!string.IsNullOrEmpty(viewModel.AdminAuthID))
                {
                    string _value = viewModel.AdminAuthID;
                    // The encrypted result is Base64-encoded before storing, so it fits in the XML
                    // element as plain text. The loaders and GetAuthToken undo exactly these two
                    // steps, in reverse order.
                    string _encryptedStr = Utils.TextToBase64(_encryptionService.Encrypt(_value, true, _desKey).ToString());
                    viewModel.AdminAuthID = _encryptedStr;
                }

                // AuthPolicy entries are added or updated only when the file already exists. The
                // branch that creates a new file writes the model without touching AuthPolicy, so
                // authMode, policyID and keyID have no effect on a first save.
                if (File.Exists(APIPath))
                {
                    //Update Policy ID and Key ID based on authentication mode
                    if (!string.IsNullOrEmpty(authMode))
                    {
                        // A policy ID is encrypted only when it is non-empty, so an empty one is
                        // stored empty. The key ID is encrypted for every mode except OPEN, so for
                        // OPEN it is stored exactly as passed. For example, mode "BASIC" with key
                        // "k1" stores Base64 of the encrypted "k1", while mode "OPEN" with key
                        // "k1" stores "k1".
                        if (!string.IsNullOrEmpty(policyID))
                        {
                            policyID = Utils.TextToBase64(_encryptionService.Encrypt(policyID, true, _desKey).ToString());
                        }
                        if (authMode != AuthTypeEnum.OPEN.ToString())
                        {
                            keyID = Utils.TextToBase64(_encryptionService.Encrypt(keyID, true, _desKey).ToString());
                        }
                        // Entries are matched by exact, case-sensitive AuthMode, and the first
                        // match wins. A matching entry has its IDs overwritten rather than
                        // duplicated, and a missing one is appended. A null AuthPolicy list throws
                        // here, which the catch turns into "Error".
                        var authPolicy = viewModel.AuthPolicy.Where(po => po.AuthMode == authMode).FirstOrDefault();
                        if (authPolicy == null)
                        {
                            authPolicy = new AuthPolicyModel();
                            authPolicy.AuthMode = authMode;
                            authPolicy.PolicyID = policyID;
                            authPolicy.KeyID = keyID;
                            viewModel.AuthPolicy.Add(authPolicy);
                        }
                        else
                        {
                            authPolicy.PolicyID = policyID;
                            authPolicy.KeyID = keyID;
                        }
                    }
                    //If settings xml file exists, update the information in file
                    TextWriter writer = new StreamWriter(APIPath);
                    XmlSerializer serializer = new XmlSerializer(typeof(APIMgmtSettingsViewModel));
                    var _fileInfo = new FileInfo(APIPath);
                    _fileInfo.Refresh();
                    serializer.Serialize(writer, viewModel);
                    writer.Close();
                    writer.Dispose();
                    result = "Success";
                }
                else
                {
                    //If settings xml file not exists, Create a new file and save the information in file
                    using (TextWriter writer = File.CreateText(APIPath))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(APIMgmtSettingsViewModel));
                        var _fileInfo = new FileInfo(APIPath);
                        _fileInfo.Refresh();
                        _fileInfo.IsReadOnly = false;
                        _fileInfo.Refresh();
                        serializer.Serialize(writer, viewModel);
                        writer.Close();
                        writer.Dispose();
                        result = "Success";
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return result;
            }
        }
        /// <summary>
        /// Method to Update keyid and policyid for the authentication mode
        /// </summary>
        public string UpdateKeyAndPolicySettings(APIMgmtSettingsViewModel apiModel, string authMode, string policyID, string keyID)
        {
            string result = "Error";
            try
            {
                // Delegates entirely to SaveOrUpdateAPISettings, so the same rules apply: the
                // model is changed in place, and the AuthPolicy update happens only when the
                // settings file already exists.
                result = SaveOrUpdateAPISettings(apiModel, authMode, policyID, keyID);
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return result;
            }
        }

        /// <summary>
        /// Method to Check whether API management settings file exists
        /// </summary>
        public static bool CheckServerSettingsFileExists(string installationPath)
        {
            // Returns true only when the settings file is present under installationPath. It
            // returns false when the file is missing or when an exception is logged.
            bool exists = false;
            try
            {
                //Get Encryption key
                byte[] _desKey = EncryptionService.GetRealKey(EncryptionKeySeed);
                string APIPath = Path.Combine(installationPath, "Runtime", "Config", "APIManagementSettings.xml");
                if (File.Exists(APIPath))
                {
                    exists = true;
                }
                return exists;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return exists;
            }
        }

        /// <summary>
        /// Method to the get Auth token from API settings xml based on selected auth mode
        /// </summary>
        /// <param name="authMode">AuthMode based on which keyid is returned token from the setting file</param>
        public string GetAuthToken(string authMode, string installationPath)
        {
            // Returns the decrypted key ID stored for authMode. The result is an empty string when
            // the settings cannot be loaded, no entry matches the mode, or the entry's KeyID is
            // empty. Decryption reverses SaveOrUpdateAPISettings: Base64 back to the encrypted
            // text, then decrypt with the seed-derived key.
            string result = string.Empty;
            try
            {
                APIMgmtSettingsViewModel apiModel = LoadAPISettingsXMLForURL(installationPath);
                //Get Encryption key
                byte[] _desKey = EncryptionService.GetRealKey(EncryptionKeySeed);
                EncryptionService _encryptionService = new EncryptionService();
                if (apiModel != null)
                {
                    // The match is on exact, case-sensitive AuthMode. When several entries share a
                    // mode, only the first is used.
                    var _auth = apiModel.AuthPolicy.Where(po => po.AuthMode == authMode).FirstOrDefault();
                    if (_auth != null && !string.IsNullOrEmpty(_auth.KeyID))
                    {
                        result = _encryptionService.Decrypt(Utils.Base64ToText(_auth.KeyID), true, _desKey).ToString();
                    }
                }
                _encryptionService = null;
                apiModel = null;
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return result;
            }
        }

        /// <summary>
        /// Method to return the dashboard url from API Settings file
        /// </summary>
        /// <returns></returns>
        public static string GetDashboardURL(string installationPath)
        {
            // There is no try/catch here. A missing settings file leaves templateSettings null,
            // and a null host or port makes Trim throw. In both cases the exception reaches the
            // caller. The returned address always ends in "/", and callers append relative paths
            // such as "api/apis" directly.
            string URL = string.Empty;
            //Load API settings template from the API Settings file
            var templateSettings = LoadAPISettingsXMLForURL(installationPath);
            string dashboardHost = templateSettings.DashboardHost.Trim();
            string dashboardPort = templateSettings.DashboardPort.Trim();
            string path = string.Empty;
            // With an empty port the host is used alone. For example, host "dash.local" and port
            // "3000" give "dash.local:3000", while host "dash.local" and port "" give
            // "dash.local".
            if (string.IsNullOrEmpty(dashboardPort))
            {
                path = dashboardHost;
            }
            else
            {
                path = dashboardHost + ":" + dashboardPort;
            }

            if (templateSettings.DashboardHost.ToLower().StartsWith("http://") || templateSettings.DashboardHost.ToLower().StartsWith("https://"))
            {
                URL = path + "/";
            }
            else
            {
                URL = "http://" + path + "/";
            }
            return URL;
        }

        /// <summary>
        /// Method to return the gateway url from API Settings file
        /// </summary>
        /// <returns></returns>
        public static string GetGatewayURL()
        {
            string URL = string.Empty;
            //Load API settings template from the API Settings file
            var templateSettings = LoadAPISettingsXMLForURL(PubishAPIHelper._installationPath);
            string gatewayHost = templateSettings.GatewayHost.Trim();
            string gatewayPort = templateSettings.GatewayPort.Trim();
            string path = string.Empty;
            if (string.IsNullOrEmpty(gatewayPort))
            {
                path = gatewayHost;
            }
            else
            {
                path = gatewayHost + ":" + gatewayPort;
            }

            if (templateSettings.GatewayHost.ToLower().StartsWith("http://") || templateSettings.GatewayHost.ToLower().StartsWith("https://"))
            {
                URL = path + "/";
            }
            else
            {
                URL = "http://" + path + "/";
            }
            return URL;
        }

        /// <summary>
        /// Method to send reload API hot  REST call to Dashboard 
        /// </summary>
        /// <returns></returns>
        public static string ReloadAPIToValidate(APIMgmtSettingsViewModel apiViewModel)
        {
            // Host, port and AdminAuthID are read from the passed model, not from the settings
            // file, so values that have not been saved yet can be checked. Any failure, including
            // a refused connection or an error status, is logged and returns "Error".
            string result = string.Empty;
            try
            {
                string dashboardHost = apiViewModel.DashboardHost.Trim();
                string dashboardPort = apiViewModel.DashboardPort.Trim();
                string path = string.Empty;
                string URL = string.Empty;
                if (string.IsNullOrEmpty(dashboardPort))
                {
                    path = dashboardHost;
                }
                else
                {
                    path = dashboardHost + ":" + dashboardPort;
                }

                if (apiViewModel.DashboardHost.ToLower().StartsWith("http://") || apiViewModel.DashboardHost.ToLower().StartsWith("https://"))
                {
                    URL = path + "/";
                }
                else
                {
                    URL = "http://" + path + "/";
                }
                URL = URL + "admin/system/reload";

                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(URL);
                httpWebRequest.Method = "GET";
                httpWebRequest.ContentType = "application/json";
                // The admin-auth header carries AdminAuthID exactly as the model holds it. A model
                // from the loaders holds the decrypted value, while one already passed through
                // SaveOrUpdateAPISettings holds the encrypted Base64 form.
                httpWebRequest.Headers.Add("admin-auth", apiViewModel.AdminAuthID);

                // HttpWebRequest.GetResponse throws WebException for 4xx and 5xx statuses, so
                // those cases reach the catch. The else branch only sees other non-200 statuses.
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    result = "Success";
                }
                else
                {
                    result = "Error";
                }
                httpWebResponse.Close();
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                result = "Error";
                return result;
            }
        }

        /// <summary>
        /// Method to return the list of apis created from server.
        /// </summary>
        /// <returns>list of api ids</returns>
        public List<string> GetListOfAPI(string dashboardAuthId, string installationPath)
        {
            // Returns the distinct api_id values the dashboard lists for the request. The list is
            // empty when the status is not 200 or the response has no "apis" array, and the result
            // is null when anything throws, so callers must handle both an empty list and null.
            string Response = string.Empty;
            List<string> listOfAPIID = new List<string>();
            try
            {
                //get all apis
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(GetDashboardURL(installationPath) + "api/apis?p=0");
                httpWebRequest.Method = "GET";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Headers.Add("Authorization", dashboardAuthId);
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream);

                    Response = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    responseStream.Close();
                    responseStream.Dispose();
                }
                else
                {
                    Response = "Error";
                }
                //Get all the api ids
                if (!string.IsNullOrEmpty(Response) && Response != "Error")
                {
                    // The response must be a JSON object. Each element of "apis" must contain an
                    // api_definition object with an api_id. If one lacks api_definition, the cast
                    // or indexer throws and the method returns null.
                    var items = (JArray)JObject.Parse(Response)["apis"];
                    if (items != null && items.Count() > 0)
                    {
                        for (int i = 0; i < items.Count(); i++)
                        {
                            string apiId = ((JObject)items[i]["api_definition"])["api_id"].ToString().Trim();
                            // Duplicate IDs are skipped after trimming. For example, entries with
                            // api_id "a1", " a1" and "b2" produce the list ["a1", "b2"].
                            if (!listOfAPIID.Contains(apiId.Trim()))
                            {
                                listOfAPIID.Add(apiId.Trim());
                            }
                        }
                    }
                }
                httpWebResponse.Close();
                return listOfAPIID;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Method to return API ID from JSON response based on id.
        /// </summary>
        /// <returns>Return the API ID.</returns>
        public string GetAPIID(string ID, string dashboardAuthId, string installationPath)
        {
            // ID is the dashboard's own record identifier, the value CreateAPI reads from "Meta".
            // The method resolves it to the api_id inside api_definition. It returns "Error" for a
            // non-200 status or any exception, and both CreateAPI and CreateMetadataAPI treat
            // "Error" as "use the record identifier instead".
            string Response = string.Empty;
            try
            {
                //get all apis
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(GetDashboardURL(installationPath) + "api/apis/" + ID);
                httpWebRequest.Method = "GET";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Headers.Add("Authorization", dashboardAuthId);
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream);

                    Response = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    responseStream.Close();
                    responseStream.Dispose();

                    Response = ((JObject)JObject.Parse(Response)["api_definition"])["api_id"].ToString().Trim();
                }
                else
                {
                    Response = "Error";
                }
                httpWebResponse.Close();
                return Response;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return Response = "Error";
            }
        }

        /// <summary>
        /// Method to Check whether API already exists in server
        /// </summary>
        /// <returns>Return ResultModel as result</returns>
        public ResultModel CheckForDuplicateAPIName(string apiName, string installationPath)
        {
            // When an API with the exact name exists, the result has ErrorCode 0, ResultID set to
            // its api_id and Message set to its record "id". Otherwise ErrorCode is 1, with
            // Message "Not Found" for no match, "Error" for a non-200 status, or the exception
            // text. Settings come from the file at installationPath.
            ResultModel result;
            string Response = string.Empty;
            try
            {
                //Load API settings template from the API Settings file
                var templateSettings = LoadAPISettingsXMLForURL(installationPath);
                string dashboardAuthId = templateSettings.DashboardAuthID.Trim();
                //get all apis
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(GetDashboardURL(installationPath) + "api/apis?q=" + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(apiName)));
                httpWebRequest.Method = "GET";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Headers.Add("Authorization", dashboardAuthId);
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream);

                    Response = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    responseStream.Close();
                    responseStream.Dispose();

                    var apis = (JArray)JObject.Parse(Response)["apis"];
                    // Only an exact match on the trimmed name counts. For example, searching
                    // "Orders" ignores a returned "Orders v2" and a definition with no name. If
                    // "apis" is missing, item stays null and the result is "Not Found".
                    var item = apis == null ? null : apis.Select(a => (JObject)a["api_definition"]).FirstOrDefault(d => d != null && d["name"] != null && d["name"].ToString().Trim() == apiName.Trim());
                    if (item != null)
                    {
                        if (item["api_id"] != null)
                            result = GetResult(item["api_id"].ToString().Trim(), 0, item["id"].ToString().Trim());
                        else
                            result = GetResult("0", 1, "Not Found");
                    }
                    else
                        result = GetResult("0", 1, "Not Found");
                }
                else
                {
                    result = GetResult("0", 1, "Error");
                }
                httpWebResponse.Close();
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return result = GetResult("0", 1, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Method to Check whether Key or Policy exists for endpoint already
        /// </summary>
        /// <returns>Return ResultModel as result</returns>
        public ResultModel CheckKeyOrPolicyExist(string authMode, APIMgmtSettingsViewModel apiModel)
        {
            // Reads the AuthPolicy entry for authMode from the passed model, not from the file,
            // and decrypts its IDs. On success ResultID is the policy ID and Message is the key
            // ID; the key ID stays empty for OPEN. If no non-empty policy ID is found, the result
            // is ErrorCode 1 with "Error". A decryption failure returns the exception text.
            ResultModel result;
            try
            {
                string policyID = string.Empty;
                string keyID = string.Empty;
                byte[] _desKey = EncryptionService.GetRealKey(EncryptionKeySeed);
                string APIPath = Path.Combine(PubishAPIHelper._installationPath, "Runtime", "Config", "APIManagementSettings.xml");

                EncryptionService _encryptionService = new EncryptionService();

                if (apiModel.AuthPolicy != null)
                {
                    var _auth = apiModel.AuthPolicy.Where(po => po.AuthMode == authMode).FirstOrDefault();
                    if (_auth != null)
                    {
                        // Stored IDs are Base64 of encrypted text, as written by
                        // SaveOrUpdateAPISettings. Both steps are reversed here. The key is
                        // decrypted only for modes other than OPEN, matching the save path, which
                        // stores OPEN key IDs unencrypted.
                        policyID = _encryptionService.Decrypt(Utils.Base64ToText(_auth.PolicyID), true, _desKey).ToString();
                        if (authMode != AuthTypeEnum.OPEN.ToString())
                        {
                            keyID = _encryptionService.Decrypt(Utils.Base64ToText(_auth.KeyID), true, _desKey).ToString();
                        }
                    }
                }
                if (!string.IsNullOrEmpty(policyID))
                {
                    result = GetResult(policyID, 0, keyID);
                }
                else
                {
                    result = GetResult("0", 1, "Error");
                }
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return result = GetResult("0", 1, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Method to create new api on Dashboard.
        /// </summary>
        /// <returns>Return ResultModel as result</returns>
        public ResultModel CreateAPI(PublishAPIHelperViewModel helperViewModel, string installationPath)
        {
            // Creates an API from the selected endpoint. The steps are: fill the template for its
            // authentication type, save the JSON under the project, POST the saved text, then
            // resolve the new record's api_id. On success ResultID is the record identifier and
            // Message is the api_id, or the record identifier again if that lookup fails. Failures
            // return ErrorCode 1 with the publish-error resource text and the API name.
            ResultModel result;
            string Response = string.Empty;
            string apiName = string.Empty;
            try
            {
                //Load API settings template from the API Settings file
                var templateSettings = LoadAPISettingsXMLForURL(installationPath);
                string URL = GetDashboardURL(installationPath);
                string endpointName = helperViewModel.SelectedEndpoint.EndpointName.Trim();
                apiName = helperViewModel.SelectedEndpoint.APIName.Trim();
                string listenPath = helperViewModel.SelectedEndpoint.ListenPath.Trim();
                string forwardPath = "/" + helperViewModel.SelectedEndpoint.ListenPath.Trim() + "/";
                string forwardTargetURL = helperViewModel.SelectedEndpoint.TargetURL.Trim();
                string OrganizationId = templateSettings.OrganizationId.Trim();
                string authType = helperViewModel.SelectedEndpoint.AuthenticationType.Trim();
                string jsonFilePath = Path.Combine(helperViewModel.ProjectPath.Trim(), "Service", helperViewModel.ServiceName.Trim());
                //Generate endpointName without special characters for json file name
                char[] invalidChars = Path.GetInvalidFileNameChars();
                // Every character that is invalid in a file name splits the endpoint name, and the
                // pieces are joined with "_". Empty pieces are kept, so "Get:Orders" becomes
                // "Get_Orders" and "a<>b" becomes "a__b" on Windows, where ':', '<' and '>' are
                // invalid.
                string jsonEndpointName = string.Join("_", endpointName.Split(invalidChars));
                //Find if json file exists and delete the filename.json throws error
                //if not file exists, just proceed with the create
                string fileName = Path.Combine(jsonFilePath, jsonEndpointName + ".json");
                // The body that is sent is not the template output itself.
                // SaveJSONFileFromTemplate writes that output to Service/<ServiceName>/<name>.json
                // under the project path and returns the text read back from the file, which
                // becomes the POST body.
                string output = GetJSONFromTemplate(authType, OrganizationId, helperViewModel);
                output = SaveJSONFileFromTemplate(helperViewModel.ProjectPath.Trim(), helperViewModel.ServiceName.Trim(), jsonEndpointName, output);
                //Create API on server
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(URL + "api/apis");
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                // The charset is sent as a separate custom header. The Content-Type value itself
                // stays plain "application/json".
                httpWebRequest.Headers.Add("charset", "utf-8");
                httpWebRequest.Headers.Add("Authorization", templateSettings.DashboardAuthID.Trim());
                StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream());
                streamWriter.Write(output);
                streamWriter.Close();
                streamWriter.Dispose();
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream);

                    Response = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    responseStream.Close();
                    responseStream.Dispose();

                    // The create response carries the new record's identifier in "Meta". A second
                    // request through GetAPIID turns that into the api_id the gateway uses.
                    string id = JObject.Parse(Response)["Meta"].ToString().Trim();
                    string APIID = GetAPIID(id, templateSettings.DashboardAuthID.Trim(), installationPath);
                    // When the api_id lookup returns empty or "Error", the record identifier is
                    // used in both ResultID and Message. Callers therefore always get a non-empty
                    // Message after a 200 response.
                    if (!string.IsNullOrEmpty(APIID) && APIID != "Error")
                    {
                        iBLog.AddToLogger("API Created with API ID : " + APIID);
                        result = GetResult(id, 0, APIID);
                    }
                    else
                    {
                        iBLog.AddToLogger("API Created with API ID : " + id);
                        result = GetResult(id, 0, id);
                    }
                    //Clean after API created
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
                else
                {
                    result = GetResult("0", 1, Resource.PublishAPIError + " " + apiName);
                }
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                result = GetResult("0", 1, Resource.PublishAPIError + " " + apiName);
                return result;
            }
        }

        /// <summary>
        /// Method to update the existing API on Dashboard
        /// </summary>
        /// <returns>Return ResultModel as result</returns>
        public ResultModel UpdateAPI(PublishAPIHelperViewModel helperViewModel, string installationPath)
        {
            // Sends a fresh definition for the selected endpoint to the dashboard record
            // SelectedEndpoint.ID with PUT. The template writes SelectedEndpoint.APIID into
            // api_definition.api_id, so both IDs must be set. Success returns ResultID "0" with
            // Message "Success", so no IDs are returned, and failures return ErrorCode 1 with the
            // republish-error resource text.
            ResultModel result;
            string Response = string.Empty;
            string apiName = string.Empty;
            try
            {
                //Load API settings template from the API Settings file
                var templateSettings = LoadAPISettingsXMLForURL(installationPath);
                string URL = GetDashboardURL(installationPath);
                string apiID = helperViewModel.SelectedEndpoint.APIID.Trim();
                string appID = helperViewModel.SelectedEndpoint.ID.Trim();
                string endpointName = helperViewModel.SelectedEndpoint.EndpointName.Trim();
                apiName = helperViewModel.SelectedEndpoint.APIName.Trim();
                string listenPath = helperViewModel.SelectedEndpoint.ListenPath.Trim();
                string forwardPath = "/" + helperViewModel.SelectedEndpoint.ListenPath.Trim() + "/";
                string forwardTargetURL = helperViewModel.SelectedEndpoint.TargetURL.Trim();
                string OrganizationId = templateSettings.OrganizationId.Trim();
                string authType = helperViewModel.SelectedEndpoint.AuthenticationType.Trim();
                string jsonFilePath = Path.Combine(helperViewModel.ProjectPath.Trim(), "Service", helperViewModel.ServiceName.Trim());
                //Generate endpointName without special characters for json file name
                char[] invalidChars = Path.GetInvalidFileNameChars();
                // File names are sanitized the same way as in CreateAPI, so both methods use and
                // clean up the same JSON file for an endpoint.
                string jsonEndpointName = string.Join("_", endpointName.Split(invalidChars));
                //Find if json file exists and delete the filename.json throws error
                //if not file exists, just proceed with the create
                string fileName = Path.Combine(jsonFilePath, jsonEndpointName + ".json");
                string output = GetJSONFromTemplate(authType, OrganizationId, helperViewModel);
                output = SaveJSONFileFromTemplate(helperViewModel.ProjectPath.Trim(), helperViewModel.ServiceName.Trim(), jsonEndpointName, output);
                //Update API on server
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(URL + "api/apis/" + appID);
                httpWebRequest.Method = "PUT";
                httpWebRequest.ContentType = "application/json";
                // The declared length is the UTF-8 byte count of the body. The writer uses
                // UTF8Encoding(false), so no byte-order mark is written and the bytes sent match
                // the declared length. A default UTF-8 writer would add three extra bytes.
                httpWebRequest.ContentLength = Encoding.UTF8.GetByteCount(output);
                httpWebRequest.Headers.Add("Authorization", templateSettings.DashboardAuthID.Trim());
                StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream(), new UTF8Encoding(false));

                streamWriter.Write(output);
                streamWriter.Close();
                streamWriter.Dispose();

                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream);

                    Response = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    responseStream.Close();
                    responseStream.Dispose();
                    iBLog.AddToLogger("API updated with ID : " + appID);
                    //Clean after API updated.
                    result = GetResult("0", 0, "Success");
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
                else
                {
                    result = GetResult("0", 1, Resource.RepublishAPIError + " " + apiName);
                }
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                result = GetResult("0", 1, Resource.RepublishAPIError + " " + apiName);
                return result;
            }
        }

        /// <summary>
        /// Method to delete existing api from dashboard.
        /// </summary>
        /// <returns>Return result as status message of success/error</returns>
        public string DeleteAPI(PublishAPIHelperViewModel helperViewModel, string installationPath)
        {
            // Deletes the dashboard record SelectedEndpoint.ID. On a 200 response it returns the
            // API name followed by the unpublish resource message and logs both IDs. Other
            // statuses return "Error". Exceptions are caught without logging and also return
            // "Error".
            string result = string.Empty;
            try
            {
                //Load API settings template from the API Settings file
                var templateSettings = LoadAPISettingsXMLForURL(installationPath);
                string dashboardAuthId = templateSettings.DashboardAuthID.Trim();
                string URL = GetDashboardURL(installationPath);
                string endpointName = helperViewModel.SelectedEndpoint.EndpointName.Trim();
                string apiName = helperViewModel.SelectedEndpoint.APIName.Trim();
                //Remove the API from the server based on app id
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(URL + "api/apis/" + helperViewModel.SelectedEndpoint.ID);
                httpWebRequest.Method = "DELETE";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Headers.Add("Authorization", dashboardAuthId);

                // The request stream is opened and closed without writing, so the DELETE goes out
                // with an empty body.
                StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream(), Encoding.ASCII);
                streamWriter.Close();
                streamWriter.Dispose();

                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    result = apiName + " " + Resource.UnpublishAPIMessage;
                    iBLog.AddToLogger(apiName + " API removed with ID : " + helperViewModel.SelectedEndpoint.ID + Environment.NewLine + "API ID : " + helperViewModel.SelectedEndpoint.APIID);
                }
                else
                {
                    result = "Error";
                }
                httpWebResponse.Close();
                return result;
            }
            catch (Exception) { return result = "Error"; }
        }

        /// <summary>
        /// Method to generate Json file for the endpoint from the project
        /// </summary>
        /// <returns>Returns json file generated content</returns>
        public string SaveJSONFileFromTemplate(string projectPath, string serviceName, string endpointName, string output)
        {
            // Writes the JSON to <projectPath>/Service/<serviceName>/<endpointName>.json, creating
            // the folder when needed, and returns the file's text. For example, project "C:\P",
            // service "S" and endpoint "Get_Orders" give "C:\P\Service\S\Get_Orders.json".
            // endpointName must already be a valid file name; CreateAPI and UpdateAPI sanitize it
            // first.
            string jsonPath = Path.Combine(projectPath, "Service", serviceName);
            if (!Directory.Exists(jsonPath))
            {
                Directory.CreateDirectory(jsonPath);
            }
            string fileName = Path.Combine(jsonPath, endpointName + ".json");
            string contents = string.Empty;
            // Any earlier file for the endpoint is deleted first. Because of that delete, the
            // check that follows is true on every call, and the file is always written fresh.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            if (!File.Exists(fileName))
            {
                using (StreamWriter writer = File.CreateText(fileName))
                {
                    writer.Write(output);
                    writer.Close();
                    writer.Dispose();
                }
                var _fileInfo = new FileInfo(fileName);
                _fileInfo.Refresh();
                _fileInfo.IsReadOnly = false;
                _fileInfo.Refresh();
                // The file is read back after writing, and that text is what CreateAPI and
                // UpdateAPI send as the request body.
                using (TextReader reader = new StreamReader(fileName))
                {
                    contents = reader.ReadToEnd().ToString();
                    reader.Close();
                    reader.Dispose();
                }
            }
            return contents;
        }

        /// <summary>
        /// Method to get JSON from Template file
        /// </summary>
        /// <returns>Returns json template based on authentication type, updated ID, ListenPath, Target information</returns>
        public string GetJSONFromTemplate(string authType, string orgId, PublishAPIHelperViewModel helperViewModel)
        {
            // The template is picked by exact match on the authentication type names OPEN, BASIC
            // and AUTHTOKEN. Any other value leaves the path empty, and File.ReadAllText throws
            // ArgumentException for an empty path. CreateAPI and UpdateAPI catch that exception
            // and report a publish error.
            string templatePath = string.Empty;
            if (authType == AuthTypeEnum.OPEN.ToString())
            {
                templatePath = Path.Combine(PubishAPIHelper._installationPath, "Studio", "Templates", "API Management", "Nokey_TykDefinition.tpl");
            }
            else if (authType == AuthTypeEnum.BASIC.ToString())
            {
                templatePath = Path.Combine(PubishAPIHelper._installationPath, "Studio", "Templates", "API Management", "Basic_TykDefinition.tpl");
            }
            else if (authType == AuthTypeEnum.AUTHTOKEN.ToString())
            {
                templatePath = Path.Combine(PubishAPIHelper._installationPath, "Studio", "Templates", "API Management", "AuthToken_TykDefinition.tpl");
            }
            var output = System.IO.File.ReadAllText(templatePath);
            JObject taskJson = JObject.Parse(output);
            // The template must hold an api_definition object with a nested proxy object;
            // otherwise a cast or indexer throws. Only the name, ID, slug, organization, target
            // and listen path are replaced, and every other template value is sent unchanged.
            JObject api = (JObject)taskJson["api_definition"];
            api["name"] = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(helperViewModel.SelectedEndpoint.APIName.Trim()));
            api["api_id"] = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(helperViewModel.SelectedEndpoint.APIID.Trim()));
            api["slug"] = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(helperViewModel.SelectedEndpoint.ListenPath.Trim()));
            api["org_id"] = orgId;
            JObject proxy = (JObject)api["proxy"];
            proxy["target_url"] = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(helperViewModel.SelectedEndpoint.TargetURL.Trim()));
            // The listen path is the trimmed ListenPath wrapped in slashes. For example, "orders"
            // becomes "/orders/", while the slug stays "orders".
            proxy["listen_path"] = "/" + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(helperViewModel.SelectedEndpoint.ListenPath.Trim())) + "/";
            api["proxy"] = proxy;
            taskJson["api_definition"] = api;
            output = JsonConvert.SerializeObject(taskJson, Formatting.Indented);
            return output;
        }

        /// <summary>
        /// Method to generate policy and policy id for endpoints
        /// </summary>
        /// <param name="apiId"></param>
        /// <param name="apiName"></param>
        /// <param name="authMode"></param>
        /// <param name="installationPath"></param>
        /// <returns>Return ResultModel as result</returns>
        public ResultModel GeneratePolicy(string apiId, string apiName, string authMode, string installationPath)
        {
            // Creates a policy granting access to apiId and returns its ID in ResultID with
            // Message "Success". The policy is named from authMode, as described in
            // GetJSONFromPolicyTemplate. A non-200 status gives ErrorCode 1 with "Error", and an
            // exception gives ErrorCode 1 with its message.
            ResultModel result;
            string Response = "Error";
            try
            {
                //Load API settings template from the API Settings file
                var templateSettings = LoadAPISettingsXMLForURL(installationPath);
                string URL = GetDashboardURL(installationPath);
                string dashboardAuthId = templateSettings.DashboardAuthID.Trim();
                string output = GetJSONFromPolicyTemplate(apiId, apiName, authMode);
                //Create Policy on server
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(URL + "api/portal/policies/");
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                // The declared length counts characters. The body is written as ASCII, one byte
                // per character, so the length matches for plain ASCII text.
                httpWebRequest.ContentLength = output.Length;
                httpWebRequest.Headers.Add("Authorization", dashboardAuthId);
                StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream(), Encoding.ASCII);
                streamWriter.Write(output);
                streamWriter.Close();
                streamWriter.Dispose();
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream);

                    Response = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    responseStream.Close();
                    responseStream.Dispose();

                    // The policy-create response returns the new policy ID in its "Message" field,
                    // not in a dedicated ID field.
                    string policyID = JObject.Parse(Response)["Message"].ToString().Trim();
                    result = GetResult(policyID, 0, "Success");
                    iBLog.AddToLogger("Policy created with Policy ID : " + policyID);
                }
                else
                {
                    result = GetResult("0", 1, "Error");
                }
                httpWebResponse.Close();
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return result = GetResult("0", 1, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Method to update policy for the endpoint
        /// </summary>
        /// <returns>Return ResultModel as result</returns>
        public ResultModel UpdatePolicy(string policyID, string apiId, string apiName, string installationPath)
        {
            // Fetches the policy, adds an access entry for apiId if it has none, and PUTs the
            // policy back to the same address. Both calls must return 200 for ResultID "0" with
            // Message "Success"; otherwise the result is ErrorCode 1. The response must wrap the
            // policy in "data", and the policy must contain an access_rights object.
            ResultModel result;
            string Response = "Error";
            try
            {
                //Load API settings template from the API Settings file
                var templateSettings = LoadAPISettingsXMLForURL(installationPath);
                string URL = GetDashboardURL(installationPath);
                string dashboardAuthId = templateSettings.DashboardAuthID.Trim();
                URL = URL + "api/portal/policies/" + policyID;
                //Get the policy from the server
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(URL);
                httpWebRequest.Method = "GET";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Headers.Add("Authorization", dashboardAuthId);
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream);

                    Response = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    responseStream.Close();
                    responseStream.Dispose();

                    var selectedPolicy = (JObject)JObject.Parse(Response)["data"];
                    var selectedPolicyAccessRights = (JObject)selectedPolicy["access_rights"];
                    var selectedPolicyAccessRightsID = (JObject)selectedPolicyAccessRights[apiId];

                    // An entry is added only when apiId is absent, so an existing entry and its
                    // versions are left untouched. A new entry looks like {"api_id": id,
                    // "api_name": name, "versions": ["Default"]}, keyed by the API ID.
                    if (selectedPolicyAccessRightsID == null)
                    {
                        selectedPolicyAccessRightsID = new JObject();
                        selectedPolicyAccessRightsID.Add("api_id", apiId);
                        selectedPolicyAccessRightsID.Add("api_name", Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(apiName)));
                        JArray jarr = new JArray();
                        jarr.Add("Default");
                        selectedPolicyAccessRightsID.Add(new JProperty("versions", jarr));
                        selectedPolicyAccessRights.Add(apiId, selectedPolicyAccessRightsID);
                    }
                    selectedPolicy["access_rights"] = selectedPolicyAccessRights;

                    // Only the "data" object is sent back, not the whole GET response, with the
                    // new access entry added.
                    var output = JsonConvert.SerializeObject(selectedPolicy, Formatting.Indented);
                    //Update policy on the server
                    HttpWebRequest httpWebRequestUpdate = (HttpWebRequest)WebRequest.Create(URL);
                    httpWebRequestUpdate.Method = "PUT";
                    httpWebRequestUpdate.ContentType = "application/json";
                    httpWebRequestUpdate.ContentLength = output.Length;
                    httpWebRequestUpdate.Headers.Add("Authorization", dashboardAuthId);
                    StreamWriter streamWriter = new StreamWriter(httpWebRequestUpdate.GetRequestStream(), Encoding.ASCII);
                    streamWriter.Write(output);
                    streamWriter.Close();
                    streamWriter.Dispose();
                    httpWebResponse = (HttpWebResponse)httpWebRequestUpdate.GetResponse();
                    if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                    {
                        Stream responseStream1 = httpWebResponse.GetResponseStream();
                        StreamReader streamReader1 = new StreamReader(responseStream1);

                        Response = streamReader1.ReadToEnd();
                        streamReader1.Close();
                        streamReader1.Dispose();
                        responseStream1.Close();
                        responseStream1.Dispose();
                        Response = "Success";
                        result = GetResult("0", 0, "Success");
                    }
                    else
                    {
                        result = GetResult("0", 1, "Error");
                    }
                }
                else
                {
                    result = GetResult("0", 1, "Error");
                }
                httpWebResponse.Close();
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return result = GetResult("0", 1, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Method to Remove existing policy from endpoint
        /// </summary>
        /// <returns>Return result as Success/Error</returns>
        public string RemovePolicyForAPI(string apiId, string policyID, string installationPath)
        {
            // The result holds the response text while it runs. It becomes "Success" only after
            // the PUT returns 200. If the policy has no entry for apiId, no PUT is sent and the
            // returned value is the body of the GET response. An exception returns whatever the
            // result held at that point.
            string result = "Error";
            try
            {
                //Load API settings template from the API Settings file
                var templateSettings = LoadAPISettingsXMLForURL(installationPath);
                string URL = GetDashboardURL(installationPath);
                string dashboardAuthId = templateSettings.DashboardAuthID.Trim();
                URL = URL + "api/portal/policies/" + policyID;
                //Find the associate policy from the server based on policy ID and remove the API reference
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(URL);
                httpWebRequest.Method = "GET";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Headers.Add("Authorization", dashboardAuthId);
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream);

                    result = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    responseStream.Close();
                    responseStream.Dispose();

                    var selectedPolicy = (JObject)JObject.Parse(result)["data"];
                    var selectedPolicyAccessRights = (JObject)selectedPolicy["access_rights"];
                    var selectedPolicyAccessRightsID = (JObject)selectedPolicyAccessRights[apiId];
                    if (selectedPolicyAccessRightsID != null)
                    {
                        // Removing the apiId property drops only this API's access. Other APIs in
                        // the same policy keep theirs when the policy is PUT back.
                        selectedPolicyAccessRights.Remove(apiId);
                        selectedPolicy["access_rights"] = selectedPolicyAccessRights;
                        var output = JsonConvert.SerializeObject(selectedPolicy, Formatting.Indented);
                        HttpWebRequest httpWebRequestUpdate = (HttpWebRequest)WebRequest.Create(URL);
                        httpWebRequestUpdate.Method = "PUT";
                        httpWebRequestUpdate.ContentType = "application/json";
                        httpWebRequestUpdate.ContentLength = output.Length;
                        httpWebRequestUpdate.Headers.Add("Authorization", dashboardAuthId);
                        StreamWriter streamWriter = new StreamWriter(httpWebRequestUpdate.GetRequestStream(), Encoding.ASCII);
                        streamWriter.Write(output);
                        streamWriter.Close();
                        streamWriter.Dispose();

                        httpWebResponse = (HttpWebResponse)httpWebRequestUpdate.GetResponse();
                        if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                        {
                            Stream responseStream1 = httpWebResponse.GetResponseStream();
                            StreamReader streamReader1 = new StreamReader(responseStream1);

                            result = streamReader1.ReadToEnd();
                            streamReader1.Close();
                            streamReader1.Dispose();
                            responseStream1.Close();
                            responseStream1.Dispose();
                            result = "Success";
                            iBLog.AddToLogger("Policy removed with Policy ID : " + policyID);
                        }
                    }
                }
                httpWebResponse.Close();
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return result;
            }
        }

        /// <summary>
        /// Method to Generate Access key for previously created endpoint
        /// </summary>
        /// <returns>Return ResultModel as result</returns>
        public ResultModel GenerateKey(string apiId, string apiName, string policyID, string authMode, string userName, string password, string installationPath)
        {
            // Creates a key for apiId and returns the server's key_id in ResultID with Message
            // "Success". The request body comes from GetJSONFromKeyTemplate. A non-200 status
            // returns ErrorCode 1 with "Error", and an exception returns ErrorCode 1 with its
            // message.
            ResultModel result;
            string Response = "Error";
            try
            {
                //Load API settings template from the API Settings file
                var templateSettings = LoadAPISettingsXMLForURL(installationPath);
                string URL = GetDashboardURL(installationPath);
                string dashboardAuthId = templateSettings.DashboardAuthID.Trim();
                string output = GetJSONFromKeyTemplate(apiId, apiName, policyID, authMode, userName, password);

                // BASIC keys are created at an address named by the user. For example, user
                // "alice" gives "<dashboard>/api/apis/keys/basic/alice". OPEN and AUTHTOKEN use
                // "<dashboard>/api/keys/".
                if (authMode == AuthTypeEnum.BASIC.ToString())
                {
                    URL = URL + "api/apis/keys/basic/" + userName;
                }
                else
                {
                    URL += "api/keys/";
                }
                //Create the key on the server for endpoint
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(URL);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                // As in UpdateAPI, the declared length is the UTF-8 byte count, and the writer
                // adds no byte-order mark, so the body matches it exactly.
                httpWebRequest.ContentLength = Encoding.UTF8.GetByteCount(output);
                httpWebRequest.Headers.Add("Authorization", dashboardAuthId);
                StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream(), new UTF8Encoding(false));
                streamWriter.Write(output);
                streamWriter.Close();
                streamWriter.Dispose();
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream);

                    Response = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    responseStream.Close();
                    responseStream.Dispose();

                    string keyID = JObject.Parse(Response)["key_id"].ToString().Trim();
                    iBLog.AddToLogger("Key Created for API ID : " + apiId);
                    result = GetResult(keyID, 0, "Success");
                }
                else
                {
                    result = GetResult("0", 1, "Error");
                }
                httpWebResponse.Close();
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return result = GetResult("0", 1, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Method to Update access key for previously created API and Associated it with Key ID.
        /// </summary>
        /// <returns>Return ResultModel as result</returns>
        public ResultModel UpdateKey(string apiId, string keyID, string policyID, string apiName, string authMode, string userName, string password, string installationPath)
        {
            // Fetches the key stored under apiId and keyID, ensures it grants access to apiId, and
            // PUTs it back to the same address. Both calls must return 200 for ResultID "0" with
            // Message "Success"; otherwise the result is ErrorCode 1. The response must wrap the
            // key in "data" with an access_rights object.
            ResultModel result;
            string Response = "Error";
            try
            {
                //Load API settings template from the API Settings file
                var templateSettings = LoadAPISettingsXMLForURL(installationPath);
                string URL = GetDashboardURL(installationPath);
                string dashboardAuthId = templateSettings.DashboardAuthID.Trim();
                // For example, apiId "a1" and keyID "k9" give "<dashboard>/api/apis/a1/keys/k9".
                // The same address is used for the GET and the PUT.
                URL = URL + "api/apis/" + apiId + "/keys/" + keyID;
                //Get the Updated API ID for the particular Key ID
                HttpWebRequest httpWebRequestKey = (HttpWebRequest)WebRequest.Create(URL);
                httpWebRequestKey.Method = "GET";
                httpWebRequestKey.ContentType = "application/json";
                httpWebRequestKey.Headers.Add("Authorization", dashboardAuthId.Trim());
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequestKey.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream);

                    Response = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    responseStream.Close();
                    responseStream.Dispose();

                    var selectedKey = (JObject)JObject.Parse(Response)["data"];
                    var selectedKeyAccessRights = (JObject)selectedKey["access_rights"];
                    var selectedKeyAccessRightsID = (JObject)selectedKeyAccessRights[apiId];
                    // A new access entry has the same shape as in GetJSONFromPolicyTemplate and is
                    // added only when apiId is missing.
                    if (selectedKeyAccessRightsID == null)
                    {
                        selectedKeyAccessRightsID = new JObject();
                        selectedKeyAccessRightsID.Add("api_id", apiId);
                        selectedKeyAccessRightsID.Add("api_name", Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(apiName)));

                        JArray jarr = new JArray();
                        jarr.Add("Default");
                        selectedKeyAccessRightsID.Add(new JProperty("versions", jarr));
                        selectedKeyAccessRights.Add(apiId, selectedKeyAccessRightsID);
                    }
                    var selectedKeyBasicAuthData = (JObject)selectedKey["basic_auth_data"];
                    // The password is written only when the key already has basic_auth_data with
                    // an empty password. A key without basic data, or with a non-empty password,
                    // keeps its existing values.
                    if (selectedKeyBasicAuthData != null && selectedKeyBasicAuthData["password"] != null && string.IsNullOrEmpty(selectedKeyBasicAuthData["password"].ToString()))
                    {
                        selectedKeyBasicAuthData["password"] = password;
                        selectedKey["basic_auth_data"] = selectedKeyBasicAuthData;
                    }

                    selectedKey["access_rights"] = selectedKeyAccessRights;

                    var output = JsonConvert.SerializeObject(selectedKey, Formatting.Indented);
                    //Update the key to the server by using the updated API ID
                    HttpWebRequest httpWebRequestUpdate = (HttpWebRequest)WebRequest.Create(URL);
                    httpWebRequestUpdate.Method = "PUT";
                    httpWebRequestUpdate.ContentType = "application/json";
                    // The length counts characters while the body is written as ASCII, so the two
                    // match for plain ASCII text, as in UpdatePolicy.
                    httpWebRequestUpdate.ContentLength = output.Length;
                    httpWebRequestUpdate.Headers.Add("Authorization", dashboardAuthId);
                    StreamWriter streamWriter = new StreamWriter(httpWebRequestUpdate.GetRequestStream(), Encoding.ASCII);
                    streamWriter.Write(output);
                    streamWriter.Close();
                    streamWriter.Dispose();

                    httpWebResponse = (HttpWebResponse)httpWebRequestUpdate.GetResponse();
                    if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                    {
                        Stream responseStream1 = httpWebResponse.GetResponseStream();
                        StreamReader streamReader1 = new StreamReader(responseStream1);

                        Response = streamReader1.ReadToEnd();
                        streamReader1.Close();
                        streamReader1.Dispose();
                        responseStream1.Close();
                        responseStream1.Dispose();
                        result = GetResult("0", 0, "Success");
                    }
                    else
                    {
                        result = GetResult("0", 1, "Error");
                    }
                }
                else
                {
                    result = GetResult("0", 1, "Error");
                }
                httpWebResponse.Close();
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return result = GetResult("0", 1, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Method to remove the key access for the endpoint
        /// </summary>
        /// <returns>Return result as Success/Error</returns>
        public string RemoveKeyForAPI(string apiId, string keyID, string installationPath)
        {
            // Deletes the key stored under apiId and keyID. It returns "Success" only on a 200
            // response and otherwise keeps "Error". Error statuses make GetResponse throw, which
            // is logged and returns "Error".
            string result = "Error";
            try
            {
                //Load API settings template from the API Settings file
                var templateSettings = LoadAPISettingsXMLForURL(installationPath);
                string URL = GetDashboardURL(installationPath);
                string dashboardAuthId = templateSettings.DashboardAuthID.Trim();
                URL = URL + "api/apis/" + apiId + "/keys/" + keyID;
                //Remove the key from the server
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(URL);
                httpWebRequest.Method = "DELETE";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Headers.Add("Authorization", dashboardAuthId.Trim());
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream);

                    result = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    responseStream.Close();
                    responseStream.Dispose();
                    result = "Success";
                    iBLog.AddToLogger("Key removed for API ID : " + apiId);
                }
                httpWebResponse.Close();
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return result;
            }
        }

        /// <summary>
        /// Method to Generate Policy Jsondata for the API endpoint
        /// </summary>
        /// <param name="apiId"></param>
        /// <param name="apiName"></param>
        /// <param name="authMode"></param>
        /// <returns>Return policy JSON</returns>
        public string GetJSONFromPolicyTemplate(string apiId, string apiName, string authMode)
        {
            // Reads create_policy.tpl and adds an access entry for apiId. The template must
            // contain an access_rights object. If that object already has a property named apiId,
            // JObject.Add throws ArgumentException.
            var templateString = System.IO.File.ReadAllText(Path.Combine(PubishAPIHelper._installationPath, "Studio", "Templates", "API Management", "create_policy.tpl"));
            var policyJSONData = JObject.Parse(templateString);
            var policyAccessRights = (JObject)policyJSONData["access_rights"];
            var newAPIAccessRights = new JObject();
            newAPIAccessRights.Add("api_id", apiId);
            newAPIAccessRights.Add("api_name", Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(apiName)));
            JArray jarr = new JArray();
            jarr.Add("Default");
            newAPIAccessRights.Add(new JProperty("versions", jarr));
            policyAccessRights.Add(apiId, newAPIAccessRights);
            policyJSONData["access_rights"] = policyAccessRights;
            // The policy name is built from the mode. For example, authMode "BASIC" gives
            // "XPI_BASICPolicy".
            policyJSONData["name"] = "XPI_" + authMode + "Policy";
            return JsonConvert.SerializeObject(policyJSONData, Formatting.Indented);
        }

        /// <summary>
        /// Method to Generate Key Jsondata for the API endpoint
        /// </summary>
        /// <param name="apiId"></param>
        /// <param name="apiName"></param>
        ///  <param name="policyID"></param>
        ///  <param name="authMode"></param>
        ///  <param name="userName"></param>
        ///  <param name="password"></param>
        /// <returns>Return key JSON</returns>
        public string GetJSONFromKeyTemplate(string apiId, string apiName, string policyID, string authMode, string userName, string password)
        {
            // OPEN and AUTHTOKEN share the AuthToken key template, and BASIC uses the BasicAuth
            // one. Any other mode leaves the path empty, so ReadAllText throws. GenerateKey
            // catches that exception and returns it as an error result.
            string templatePath = string.Empty;
            if (authMode == AuthTypeEnum.OPEN.ToString() || authMode == AuthTypeEnum.AUTHTOKEN.ToString()) //No Key or Auth Token
            {
                templatePath = Path.Combine(PubishAPIHelper._installationPath, "Studio", "Templates", "API Management", "AuthToken_CreateKey.tpl");
            }
            else if (authMode == AuthTypeEnum.BASIC.ToString())  //User Based or Basic Authentication
            {
                templatePath = Path.Combine(PubishAPIHelper._installationPath, "Studio", "Templates", "API Management", "BasicAuth_CreateKey.tpl");
            }

            var templateString = System.IO.File.ReadAllText(templatePath);
            var policyJSONData = JObject.Parse(templateString);
            var policyAccessRights = (JObject)policyJSONData["access_rights"];
            var newAPIAccessRights = new JObject();
            newAPIAccessRights.Add("api_id", apiId);
            newAPIAccessRights.Add("api_name", Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(apiName)));
            JArray jarr = new JArray();
            jarr.Add("Default");
            newAPIAccessRights.Add(new JProperty("versions", jarr));
            // The access entry is keyed by apiId. Like the policy template, the key template must
            // have an access_rights object that does not already contain apiId.
            policyAccessRights.Add(apiId, newAPIAccessRights);
            // For BASIC the template must contain a basic_auth_data object, because the password
            // is written into it. The user name is not written into the body; GenerateKey puts it
            // in the address instead.
            if (authMode == AuthTypeEnum.BASIC.ToString())
            {
                var basicDetails = (JObject)policyJSONData["basic_auth_data"];
                basicDetails["password"] = password;
                policyJSONData["basic_auth_data"] = basicDetails;
            }
            policyJSONData["access_rights"] = policyAccessRights;
            return JsonConvert.SerializeObject(policyJSONData, Formatting.Indented);
        }

        /// <summary>
        /// Method to return the result model
        /// </summary>
        /// <returns>Return resultmodel</returns>
        public ResultModel GetResult(string ID, int errorCode, string message)
        {
            // Across this class, ErrorCode 0 means success and 1 means failure. ResultID and
            // Message carry whatever each caller chooses: IDs on success, or "0" with an error
            // text on failure.
            return new ResultModel { ResultID = ID, ErrorCode = errorCode, Message = message };
        }

        /// <summary>
        /// Method to create Metadata API on Dashboard
        /// </summary>
        /// <param name="apiName"></param>
        /// <returns>Return ResultModel as result</returns>
        public ResultModel CreateMetadataAPI(string apiName, string installationPath)
        {
            // Creates a metadata API named apiName that forwards to a local OData address. On
            // success ResultID is the record identifier and Message is the resolved api_id, or the
            // identifier again when that lookup fails. Failures return ErrorCode 1 with the
            // publish-error resource text. Unlike CreateAPI, no JSON file is written to the
            // project.
            ResultModel result;
            string Response = string.Empty;
            try
            {
                //Load API settings template from the API Settings file
                var templateSettings = LoadAPISettingsXMLForURL(installationPath);
                string URL = GetDashboardURL(installationPath);
                string metaDataapiName = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(apiName));
                string listenPath = "/" + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(apiName)) + "/";
                string targetURL = "http://" + Environment.MachineName + ":8068" + "/magicxpiodata/" + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(apiName)) + "/";
                string OrganizationId = templateSettings.OrganizationId.Trim();
                //Generate apiName without special characters for json file name
                char[] invalidChars = Path.GetInvalidFileNameChars();
                string jsonEndpointName = string.Join("_", apiName.Split(invalidChars));
                var templateString = System.IO.File.ReadAllText(Path.Combine(PubishAPIHelper._installationPath, "Studio", "Templates", "API Management", "Create_Metadata.tpl"));
                var metadataAPIDefinition = JObject.Parse(templateString);
                // Create_Metadata.tpl must contain api_definition with proxy and
                // version_data.versions.Default.extended_paths objects. If any of them is missing,
                // a cast or indexer throws and the method returns a publish error.
                JObject api = (JObject)metadataAPIDefinition["api_definition"];
                api["name"] = apiName;
                api["slug"] = metaDataapiName;
                api["org_id"] = OrganizationId;
                JObject proxy = (JObject)api["proxy"];
                proxy["target_url"] = targetURL;
                proxy["listen_path"] = listenPath;
                api["proxy"] = proxy;
                JObject version_data = (JObject)api["version_data"];
                JObject versions = (JObject)version_data["versions"];
                JObject defaultElement = (JObject)versions["Default"];
                JObject extendedPaths = (JObject)defaultElement["extended_paths"];
                // The white list gets four entries: GET on "/{?}metadata", then PUT, PATCH and
                // DELETE on an empty path. Each uses no_action with code 200, empty data and empty
                // headers. This replaces any white_list the template had.
                JArray extendedPath = new JArray();
                JObject first = new JObject();
                first.Add("path", "/{?}metadata");
                JObject GET = new JObject();
                JObject methodActions = new JObject();
                methodActions.Add("action", "no_action");
                methodActions.Add("code", 200);
                methodActions.Add("data", string.Empty);

                JObject opt = new JObject();

                // The same headers object is added under four parents. Json.NET copies a token
                // that already has a parent when it is added again, so each action ends up with
                // its own empty object.
                methodActions.Add("headers", opt);
                GET.Add("GET", methodActions);
                first.Add("method_actions", GET);

                var second = new JObject();
                second.Add("path", "");
                JObject putActions = new JObject();
                JObject PUT = new JObject();
                PUT.Add("action", "no_action");
                PUT.Add("code", 200);
                PUT.Add("data", string.Empty);
                PUT.Add("headers", opt);
                putActions.Add("PUT", PUT);
                second.Add("method_actions", putActions);

                var third = new JObject();
                third.Add("path", "");
                JObject patchActions = new JObject();
                JObject PATCH = new JObject();
                PATCH.Add("action", "no_action");
                PATCH.Add("code", 200);
                PATCH.Add("data", string.Empty);
                PATCH.Add("headers", opt);
                patchActions.Add("PATCH", PATCH);
                third.Add("method_actions", patchActions);

                var fourth = new JObject();
                fourth.Add("path", "");
                JObject deleteActions = new JObject();
                JObject DELETE = new JObject();
                DELETE.Add("action", "no_action");
                DELETE.Add("code", 200);
                DELETE.Add("data", string.Empty);
                DELETE.Add("headers", opt);
                deleteActions.Add("DELETE", DELETE);
                fourth.Add("method_actions", deleteActions);

                extendedPath.Add(first);
                extendedPath.Add(second);
                extendedPath.Add(third);
                extendedPath.Add(fourth);
                extendedPaths["white_list"] = extendedPath;
                defaultElement["extended_paths"] = extendedPaths;
                versions["Default"] = defaultElement;
                version_data["versions"] = versions;
                api["version_data"] = version_data;
                metadataAPIDefinition["api_definition"] = api;

                var output = JsonConvert.SerializeObject(metadataAPIDefinition, Formatting.Indented);

                //Create API on server
                URL = URL + "api/apis";
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(URL);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                // The declared length counts characters, and the body is written as ASCII at one
                // byte per character, matching for plain ASCII names.
                httpWebRequest.ContentLength = output.Length;
                httpWebRequest.Headers.Add("Authorization", templateSettings.DashboardAuthID.Trim());
                StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream(), Encoding.ASCII);
                streamWriter.Write(output);
                streamWriter.Close();
                streamWriter.Dispose();
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream);

                    Response = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    responseStream.Close();
                    responseStream.Dispose();
                    // As in CreateAPI, "Meta" carries the record identifier, and GetAPIID resolves
                    // it to the api_id.
                    string apiID = JObject.Parse(Response)["Meta"].ToString().Trim();
                    string APIID = GetAPIID(apiID, templateSettings.DashboardAuthID.Trim(), installationPath);
                    if (!string.IsNullOrEmpty(APIID) && APIID != "Error")
                    {
                        iBLog.AddToLogger("MetaData API Created with API ID : " + APIID);
                        result = GetResult(apiID, 0, APIID);
                    }
                    else
                    {
                        iBLog.AddToLogger("MetaData API Created with ID : " + apiID);
                        result = GetResult(apiID, 0, apiID);
                    }
                }
                else
                {
                    result = GetResult("0", 1, Resource.PublishAPIError + " " + apiName);
                }
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                result = GetResult("0", 1, Resource.PublishAPIError + " " + apiName);
                return result;
            }
        }

        /// <summary>
        /// Method to delete MetaData API
        /// </summary>
        /// <returns>Return result as Success/Error</returns>
        public string DeleteMetadataAPI(string metaDataName, string metadataAPIID, string metadataID, string installationPath)
        {
            // Deletes the dashboard record metadataID with an empty body. It returns "Success" on
            // a 200 response and logs the name and both IDs. Other statuses return "Error", and
            // exceptions return "Error" without being logged. metadataAPIID is used only in the
            // log text.
            string result = string.Empty;
            try
            {
                //Load API settings template from the API Settings file
                var templateSettings = LoadAPISettingsXMLForURL(installationPath);
                string dashboardAuthId = templateSettings.DashboardAuthID.Trim();
                //Remove api on the server based on app ID
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(GetDashboardURL(installationPath) + "api/apis/" + metadataID);
                httpWebRequest.Method = "DELETE";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Headers.Add("Authorization", dashboardAuthId);

                StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream(), Encoding.ASCII);
                streamWriter.Close();
                streamWriter.Dispose();
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    result = "Success";
                    iBLog.AddToLogger("MetaData API " + Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(metaDataName)) + " removed with ID : " + metadataID + Environment.NewLine + "API ID :" + metadataAPIID);
                }
                else
                {
                    result = "Error";
                }
                httpWebResponse.Close();
                return result;
            }
            catch (Exception) { return result = "Error"; }
        }

        /// <summary>
        /// Method to Check whether metadata API already exists
        /// </summary>
        /// <returns>Return ResultModel as result</returns>
        public ResultModel CheckMetaDataAPIExists(string metadataAPIName, string installationPath)
        {
            // A missing metadata API is reported as ErrorCode 0 with ResultID "0" and Message "Not
            // Found", unlike CheckForDuplicateAPIName, which uses ErrorCode 1 for that case.
            // Callers must check ResultID or Message, not ErrorCode, to tell found from not found.
            ResultModel result;
            string Response = string.Empty;
            try
            {
                metadataAPIName = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(metadataAPIName));
                result = new ResultModel();
                result.ResultID = "0";
                result.ErrorCode = 0;
                result.Message = "Not Found";
                string dashboardAuthId = LoadAPISettingsXMLForURL(installationPath).DashboardAuthID.Trim();
                //get all apis
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(GetDashboardURL(installationPath) + "api/apis?q=" + metadataAPIName);
                httpWebRequest.Method = "GET";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Headers.Add("Authorization", dashboardAuthId);
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseStream = httpWebResponse.GetResponseStream();
                    StreamReader streamReader = new StreamReader(responseStream);

                    Response = streamReader.ReadToEnd();
                    streamReader.Close();
                    streamReader.Dispose();
                    responseStream.Close();
                    responseStream.Dispose();

                    var items = (JArray)JObject.Parse(Response)["apis"];
                    if (items != null)
                    {
                        for (int i = 0; i < items.Count(); i++)
                        {
                            var apiDefinitions = (JObject)((JObject)items[i])["api_definition"];
                            // The first definition whose trimmed name equals metadataAPIName wins.
                            // metadataAPIName itself is not trimmed, so " Orders" never matches
                            // "Orders". On a match ResultID is the api_id and Message is the
                            // record "id".
                            if (apiDefinitions != null && apiDefinitions["name"] != null && apiDefinitions["name"].ToString().Trim() == metadataAPIName)
                            {
                                result.ResultID = apiDefinitions["api_id"].ToString().Trim();
                                result.ErrorCode = 0;
                                result.Message = apiDefinitions["id"].ToString().Trim();
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // A non-exception status other than 200 is reported as ErrorCode 1 with
                    // "Error", overwriting the "Not Found" default.
                    result.ResultID = "0";
                    result.ErrorCode = 1;
                    result.Message = "Error";
                }
                httpWebResponse.Close();
                return result;
            }
            catch (Exception ex)
            {
                iBLog.AddToLogger(ex, ex.Message);
                return result = GetResult("0", 1, ex.Message.ToString());
            }
        }
    }
}
