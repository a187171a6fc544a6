/*
 * Validates database connections for environment-editor resources and for the database wizard,
 * then lists owners, libraries, tables and columns through a DatabaseResourceManager, wrapping
 * each outcome in a ResultHelper. The studio entry points (CallHelper and the overloads taking
 * IEnvironmentEditorData) go through ValidateConnectionWrapper. That method either builds a
 * manager from the current element's properties after checking the required fields, or re-checks a
 * manager passed by ref, so later steps reuse the same manager. The wizard overloads take a ready
 * manager and are gated by DBValidateHelperWizard instead. Owner filters show the caller's "all"
 * label to the outside but query tables with "*".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using EnvironmentEditorLib;
using EnvironmentEditorLib.EnvironmentData;
using Torrimex.iBolt.Common.Logger;
using Torrimex.iBolt.Common.Resources;
using Torrimex.iBolt.Common.Utilities;
using Torrimex.iBolt.Common.Controls;

namespace Torrimex.iBolt.Common.AssemblyHandler
{
    /// <summary>
    /// Has no fields: every member is static and works only on its arguments and the managers they
    /// return.
    /// </summary>
    public class DataBaseHelpers
    {
        /// <summary>
        /// Dispatches on an exact, case-sensitive helper name. cachedDBHelper is read only by
        /// "Table", and allString only by "Table" and "Owner". Any other name returns null.
        /// </summary>
        public static ResultHelper CallHelper(string helperName, IEnvironmentEditorData envEditorData,ResultHelperDBData cachedDBHelper = null, string allString = "All")
        {
            ResultHelper result = null;
            // A fresh manager with an empty name is passed by ref to the table, owner and library
            // helpers. Because it is never null, ValidateConnectionWrapper re-checks it with
            // CheckConnectionWithOptimization rather than building one from the element.
            var databaseResourceManager = new DatabaseResourceManager(string.Empty);
            switch (helperName)
            {
                case "Validate":
                    result = DBValidateHelper(envEditorData);
                    break;
                case "Table":
                    result = DBTablesHelper(envEditorData, cachedDBHelper, ref databaseResourceManager, allString);
                    break;
                case "Owner":
                    result = DBOwnersHelper(envEditorData, ref databaseResourceManager, allString);
                    break;
                case "Library":
                    result = DBLibreriesHelper(envEditorData, ref databaseResourceManager);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Uses only the outcome of ValidateConnection and drops the manager it returns.
        /// </summary>
        public static ResultHelper DBValidateHelper(IEnvironmentEditorData envEditorData)
        {
            bool isSuccess = false;
            string resultMessage = string.Empty;
            ValidateConnection(envEditorData, out isSuccess, out resultMessage);
            // A failure with no message, for example when connecting threw, gets the generic
            // connection-failed text, so a failed result always carries some message.
            if (!isSuccess && string.IsNullOrEmpty(resultMessage))
            {
                return new ResultHelper(false, Resource.DataBaseConnectionFailedErrMsg);
            }
            else
            {
                return new ResultHelper(isSuccess, resultMessage);
            }
        }

        /// <summary>
        /// This method validate the connection in the Db Wizard.
        /// </summary>
        /// <param name="dbResourceManager"></param>
        /// <returns></returns>
        public static ResultHelper DBValidateHelperWizard(DatabaseResourceManager dbResourceManager)
        {
            if (dbResourceManager == null)
            {
                return new ResultHelper(false, Resource.MissingResourceManager);//should not get it.
            }
            bool isSuccess = false;
            string resultMessage = string.Empty;

            // Non-JDBC managers fail without connecting when GTWCode is zero, or when one of the
            // listed codes lacks its field: database name for 21 and 14, server name for 20, 19
            // and 2. Other codes need no field at this stage.
            if ((!dbResourceManager.IsJdbc) &&
                (dbResourceManager.GTWCode == 0 ||
                (dbResourceManager.GTWCode == 21 && string.IsNullOrEmpty(dbResourceManager.DatabaseName)) ||
                (dbResourceManager.GTWCode == 14 && string.IsNullOrEmpty(dbResourceManager.DatabaseName)) ||
                (dbResourceManager.GTWCode == 20 && string.IsNullOrEmpty(dbResourceManager.ServerName)) ||
                (dbResourceManager.GTWCode == 19 && string.IsNullOrEmpty(dbResourceManager.ServerName)) ||
                (dbResourceManager.GTWCode == 2 && string.IsNullOrEmpty(dbResourceManager.ServerName))))
            {
                resultMessage = Resource.DataBaseConnectionFailedErrMsg + Environment.NewLine + Resource.MissingConnectionDetails;
            }
            else if (dbResourceManager.IsJdbc && string.IsNullOrEmpty(dbResourceManager.JdbcUrl) ||
                ((dbResourceManager.UseLocalAgent == "'TRUE'LOG") && string.IsNullOrEmpty(dbResourceManager.LocalAgentName)))
            {
                resultMessage = Resource.DataBaseConnectionFailedErrMsg + Environment.NewLine + Resource.MissingConnectionDetails;
            }
            else
            {
                try
                {
                    isSuccess = dbResourceManager.CheckConnectionWithOptimization();
                    if (isSuccess)
                    {
                        // GTWCode 7 selects the AS400 variant of the success text; every other
                        // code gets the general one.
                        resultMessage = dbResourceManager.GTWCode != 7 ? Resource.DataBaseConnectionSuccessMsg : Resource.DataBaseConnectionSuccessMsgAS400;
                    }
                    else
                    {
                        resultMessage = Resource.DataBaseConnectionFailedErrMsg;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and reported with a separate unexpected-error message
                    // instead of the plain failure text, and isSuccess is returned as false.
                    iBLog.AddToLogger(LogLevels.Error, ex.Message, ex);
                    return new ResultHelper(false, Resource.UnexpectedErrorDBConnectValidationFailed);
                }
            }

            return new ResultHelper(isSuccess, resultMessage);
        }

        /// <summary>
        /// Checks the dictionary built by GetResourceElementDic, comparing the DBMS entry as text.
        /// It returns null when the details look complete and the combined missing-details message
        /// otherwise, so callers test the result with IsNullOrEmpty. Required keys: "Database name"
        /// for "21", "Connect String" for "14", "Data Source name" for "20" and "2", and "Database
        /// alias" for "19". Other codes need only a non-empty DBMS.
        /// </summary>
        public static string ValidateConnectionProperties(Dictionary<string, string> resourceData)
        {
            string retMessage = null;
            if (resourceData == null || resourceData.Count == 0 || string.IsNullOrEmpty(resourceData["DBMS"]) ||
            ((resourceData["DBMS"] == "21" && string.IsNullOrEmpty(resourceData["Database name"])) ||
            (resourceData["DBMS"] == "14" && string.IsNullOrEmpty(resourceData["Connect String"])) ||
            (resourceData["DBMS"] == "20" && string.IsNullOrEmpty(resourceData["Data Source name"])) ||
            (resourceData["DBMS"] == "19" && string.IsNullOrEmpty(resourceData["Database alias"])) ||
            (resourceData["DBMS"] == "2" && string.IsNullOrEmpty(resourceData["Data Source name"]))))
            {
                retMessage = Resource.DataBaseConnectionFailedErrMsg + Environment.NewLine + Resource.MissingConnectionDetails;
            }
            return retMessage;
        }

        /// <summary>
        /// gets the hash table of the environment editor data of the current element.
        /// </summary>
        /// <param name="envEditorData"></param>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetResourceElementDic(IEnvironmentEditorData envEditorData, IEnvironmentElementEx currentElement)
        {
            // Returns null rather than an empty dictionary when either argument is missing. Both
            // callers treat null and empty alike.
            if (envEditorData == null || currentElement == null)
            {
                return null;
            }
            var retData = new Dictionary<string, string>();
            foreach (var elementProperty in currentElement.Properties)
            {
                try
                {
                    string propertyValue = elementProperty.Value.ToString();
                    // A value with at least two '%' signs is resolved through the editor as a
                    // variable reference. For example, "%DB_HOST%" is resolved, while "50%" is
                    // stored unchanged.
                    if (propertyValue.Count(c => c == '%') > 1)
                        retData.Add(elementProperty.Name, envEditorData.GetResolvedVariable(propertyValue));
                    else
                        retData.Add(elementProperty.Name, propertyValue);
                }
                catch (Exception)
                {
                    // If reading or resolving the value throws, the property is still added, with
                    // its unresolved text or with an empty string when the value is null.
                    if (elementProperty.Value != null)
                        retData.Add(elementProperty.Name, elementProperty.Value.ToString());
                    else
                        retData.Add(elementProperty.Name, string.Empty);
                }
            }
            return retData;
        }

        /// <summary>
        /// Checks the required fields, then connects, and returns the manager it created. isSuccess
        /// becomes true only after the manager has been built and has connected, so success always
        /// comes with a non-null manager. A failed field check returns null with the
        /// missing-details message. An exception returns null with isSuccess false and the message
        /// left empty for callers to fill in.
        /// </summary>
        private static DatabaseResourceManager ValidateConnection(IEnvironmentEditorData envEditorData, out bool isSuccess, out string resultMessage)
        {
            // The element type id picks the JDBC path, which needs only a non-empty "JDBC URL",
            // over the DBMS-specific field checks.
            var isResourceIsJDBC = envEditorData.CurrentElement.ElementTypeId == 901450598;
            Dictionary<string, string> resourceData = GetResourceElementDic(envEditorData, envEditorData.CurrentElement);
            isSuccess = false;
            if (!isResourceIsJDBC)
            {
                resultMessage = ValidateConnectionProperties(resourceData);
            }
            else
            {
                resultMessage = null;
                if (resourceData == null || resourceData.Count == 0 || string.IsNullOrEmpty(resourceData["JDBC URL"]))
                {
                    resultMessage = Resource.DataBaseConnectionFailedErrMsg + Environment.NewLine + Resource.MissingConnectionDetails;
                }
            }
            DatabaseResourceManager databaseResourceManager = null;
            // Connecting is attempted only when the field checks produced no message.
            if (string.IsNullOrEmpty(resultMessage))
            {
                try
                {
                    databaseResourceManager = new DatabaseResourceManager(envEditorData.CurrentElement.Name);
                    string message;
                    isSuccess = databaseResourceManager.CheckConnection(envEditorData, out message);
                    if (isSuccess)
                    {
                        // For JDBC resources the DBMS key is never read, so the general success
                        // text is chosen without needing that key.
                        resultMessage = isResourceIsJDBC || resourceData["DBMS"] != "7" ? Resource.DataBaseConnectionSuccessMsg : Resource.DataBaseConnectionSuccessMsgAS400;
                    }
                    else
                    {
                        resultMessage = Resource.DataBaseConnectionFailedErrMsg;
                        // Any detail returned by CheckConnection is appended on a new line after
                        // the generic failure text.
                        if (!string.IsNullOrEmpty(message))
                            resultMessage += "\n" + message;

                    }
                }
                catch
                {
                    isSuccess = false;
                    return null;
                }

            }

            return databaseResourceManager;
        }

        #region DBTableHelper
        /// <summary>
        /// Studio table listing. The owner is chosen in this order: the manager's StartingOwner
        /// when the cached filter is empty; "*" when the cached filter equals allString; the cached
        /// filter itself; and finally the first cached owner. With no cached data nothing is
        /// chosen, and GetTables receives an empty string.
        /// </summary>
        public static ResultHelper DBTablesHelper(IEnvironmentEditorData envEditorData, ResultHelperDBData cachedDBHelper, ref DatabaseResourceManager dbResourceManager, string allString)
        {
            string selectedOwnerOrLibrary = string.Empty;

            var resultHelper = new ResultHelper(false, null);
            // On failure the wrapper's result is returned as is. On success, dbResourceManager is
            // guaranteed non-null for the calls below.
            if (!ValidateConnectionWrapper(envEditorData, ref dbResourceManager, out resultHelper))
                return resultHelper;

            if (cachedDBHelper != null)
            {
                if (string.IsNullOrEmpty(cachedDBHelper.FilterOwner) && !string.IsNullOrEmpty(dbResourceManager.StartingOwner))
                {
                    selectedOwnerOrLibrary = dbResourceManager.StartingOwner;
                }
                else if (!string.IsNullOrEmpty(cachedDBHelper.FilterOwner))
                {
                    if (cachedDBHelper.FilterOwner != allString)
                        selectedOwnerOrLibrary = cachedDBHelper.FilterOwner;
                    else
                        selectedOwnerOrLibrary = "*";
                }
            }
            var retDBHelper = new ResultHelperDBData();
            // The cached owner list is carried into the new result, so the caller keeps its owner
            // list across table refreshes.
            retDBHelper.OwnersOrLibrariesList = cachedDBHelper != null ? cachedDBHelper.OwnersOrLibrariesList : null;
            if (string.IsNullOrEmpty(selectedOwnerOrLibrary) && retDBHelper.OwnersOrLibrariesList != null && retDBHelper.OwnersOrLibrariesList.Count > 0)
            {
                selectedOwnerOrLibrary = retDBHelper.OwnersOrLibrariesList.FirstOrDefault();
            }
            var tablesListStrings = dbResourceManager.GetTables(selectedOwnerOrLibrary);
            if (tablesListStrings != null)
            {
                // TablesList stays null when GetTables returns null, which is different from an
                // empty list.
                retDBHelper.TablesList = CreateHelperTableList(tablesListStrings, dbResourceManager);
            }
            if (selectedOwnerOrLibrary == "*")
            {
                selectedOwnerOrLibrary = allString;
            }
            retDBHelper.FilterOwner = selectedOwnerOrLibrary;
            // The result keeps the success flag and message set by ValidateConnectionWrapper.
            resultHelper.DBHelperData = retDBHelper;

            return resultHelper;
        }

        /// <summary>
        /// Returns false both when validation fails and when the query reports no table, so callers
        /// cannot tell these two cases apart.
        /// </summary>
        public static bool DBTableExistHelper(DatabaseResourceManager dbResourceManager, string sqlStatementToUse)
        {
            var resultHelper = DBValidateHelperWizard(dbResourceManager);

            if (resultHelper == null || !resultHelper.IsSuccess)
                return false;

            return dbResourceManager.GetIsTableExistInDB(sqlStatementToUse);
        }

        /// <summary>
        /// Wizard counterpart. An empty owner and the "all" label both query "*", and the result
        /// keeps the validation's success message.
        /// </summary>
        public static ResultHelper DBTablesHelper(DatabaseResourceManager dbResourceManager, string selectedOwnerOrLibrary, string allString)
        {
            var resultHelper = DBValidateHelperWizard(dbResourceManager);

            if (resultHelper == null || !resultHelper.IsSuccess)
                return resultHelper;

            resultHelper.DBHelperData = new ResultHelperDBData();
            if (string.IsNullOrEmpty(selectedOwnerOrLibrary) || selectedOwnerOrLibrary == allString)
            {
                selectedOwnerOrLibrary = "*";
            }

            var tablesListStrings = dbResourceManager.GetTables(selectedOwnerOrLibrary);
            if (tablesListStrings != null)
            {
                resultHelper.DBHelperData.TablesList = CreateHelperTableList(tablesListStrings, dbResourceManager);
            }
            if (resultHelper == null || !resultHelper.IsSuccess || resultHelper.DBHelperData == null)
                return resultHelper;

            if (resultHelper.DBHelperData.FilterOwner == "*")
            {
                resultHelper.DBHelperData.FilterOwner = allString;
            }

            return resultHelper;
        }

        /// <summary>
        /// Turns each raw table string into a ResultTableData by splitting it on ';'. The layout
        /// depends on GTWCode. For codes other than 7, the name is in part 1 and the type in part
        /// 2, and part 2 is used only when there are exactly three parts. For code 7, part 2 holds
        /// "name|synonym" and the type is in part 0.
        /// </summary>
        private static List<ResultTableData> CreateHelperTableList(List<string> tablesListStrings, DatabaseResourceManager dbResourceManager)
        {
            var retTablesList = new List<ResultTableData>();
            ResultTableData resultTable = null;
            string tableName = string.Empty;
            string tableType = string.Empty;
            string tableSynonymName = string.Empty;
            string tableDBName = string.Empty;
            var dbType = dbResourceManager.GTWCode;

            foreach (var tableString in tablesListStrings)
            {
                var tableStringSplit = tableString.Split(';');
                if (tableStringSplit.Any())
                {
                    // Example: "dbo;Orders;TABLE" gives type "TABLE", while "dbo;Orders" or
                    // "dbo;Orders;" gives an empty type.
                    bool isTableTypeExists = tableStringSplit.Length == 3 && !string.IsNullOrEmpty(tableStringSplit[2]);

                    //if not as400 datatable is in the second place (tablestringplit[1]) (without synonyms)
                    //if it is as400 DT is in the third place (tablestringplit[2])(it can have synonyms) 
                    if (dbType != 7)
                    {
                        tableName = tableStringSplit[1].Trim();
                        // Code 21 wraps the name in brackets, so "Orders" becomes "[Orders]".
                        if (dbType == 21)
                            tableName = "[" + tableName + "]";
                        tableType = isTableTypeExists ? tableStringSplit[2].Trim() : string.Empty;
                    }
                    else
                    {
                        // Example: "TABLE;x;CUST|CUSTSYN" gives name "CUST", synonym "CUSTSYN" and
                        // type "TABLE". Without a '|', the name and the synonym are the same text.
                        var allbothNames = tableStringSplit[2].Trim().Split('|');
                        tableSynonymName = allbothNames.LastOrDefault();
                        int rem_iter = tableSynonymName.IndexOf("÷\r");
                        // Everything from the first "÷\r" onward is cut off the synonym.
                        if (rem_iter != -1)
                            tableSynonymName = tableSynonymName.Remove(rem_iter);
                        tableName = allbothNames.FirstOrDefault();
                        tableType = tableStringSplit[0].Trim();

                    }
                    // The displayed DB name is looked up from the type through the manager.
                    tableDBName = dbResourceManager.GetTranslatedDBName(tableType);

                    // The untouched input string is kept alongside the parsed parts.
                    resultTable = new ResultTableData(tableString, tableName, tableType, tableDBName, tableSynonymName, false);

                    retTablesList.Add(resultTable);
                }

            }

            return retTablesList;
        }
        #endregion

        #region ValidateDBConnection
        /// <summary>
        /// Fetches the owners and picks the filter owner. If the list is null, the result fails
        /// with the no-owner message plus any detail from GetOwners, and the filter owner is empty.
        /// </summary>
        private static ResultHelper GetDBOwnersList(DatabaseResourceManager dbResourceManager)
        {
            var resultMessage = string.Empty;
            var resultHelper = new ResultHelper(false, null);
            var dbHelperData = new ResultHelperDBData();
            string strReturn;
            dbHelperData.OwnersOrLibrariesList = dbResourceManager.GetOwners(out strReturn);
            if (dbHelperData.OwnersOrLibrariesList == null)
            {
                resultMessage = Resource.DataBaseNoOwnerErrMsg;
                if (!string.IsNullOrEmpty(strReturn))
                {
                    resultMessage += "\n" + strReturn;
                }
                dbHelperData.FilterOwner = string.Empty;
            }
            else
            {
                // StartingOwner is matched case-insensitively under the current culture. When it
                // matches, FilterOwner takes StartingOwner's own casing rather than the list
                // entry's.
                if (string.IsNullOrEmpty(dbHelperData.OwnersOrLibrariesList.Find(x => x.Equals(dbResourceManager.StartingOwner, StringComparison.CurrentCultureIgnoreCase))))
                {
                    if (!string.IsNullOrEmpty(dbResourceManager.StartingOwner))
                    {
                        // A configured StartingOwner that is not in the list adds a warning but
                        // does not fail. The first owner is used instead, or null if the list is
                        // empty.
                        resultMessage = Resource.DataBaseOwnerMissingErrMsg;
                    }
                    dbHelperData.FilterOwner = dbHelperData.OwnersOrLibrariesList.FirstOrDefault();
                }
                else
                {
                    dbHelperData.FilterOwner = dbResourceManager.StartingOwner;
                }
                // Success here only means a list was returned, so ErrorMessage may still hold the
                // missing-owner warning.
                resultHelper.IsSuccess = true;
            }
            resultHelper.ErrorMessage = resultMessage;
            resultHelper.DBHelperData = dbHelperData;
            return resultHelper;
        }

        /// <summary>
        /// This method is called from the studio (enviroment editor)
        /// </summary>
        /// <param name="envEditorData"></param>
        /// <param name="dbResourceManager"></param>
        /// <returns></returns>
        public static ResultHelper DBOwnersHelper(IEnvironmentEditorData envEditorData, ref DatabaseResourceManager dbResourceManager, string allString)
        {
            var resultHelper = new ResultHelper(false, null);
            if (!ValidateConnectionWrapper(envEditorData, ref dbResourceManager, out resultHelper))
                return resultHelper;

            resultHelper = GetDBOwnersList(dbResourceManager);
            // For codes 20 and 2, a missing owner list becomes success with a fresh data object,
            // no owner list and FilterOwner set to allString. The exact-equality test matches only
            // when GetOwners returned no detail, since any detail is appended to the message.
            if (dbResourceManager.GTWCode == 20 || dbResourceManager.GTWCode == 2)
            {
                if (!resultHelper.IsSuccess && resultHelper.ErrorMessage == Resource.DataBaseNoOwnerErrMsg)
                {
                    resultHelper.IsSuccess = true;
                    resultHelper.DBHelperData = new ResultHelperDBData();
                    resultHelper.DBHelperData.FilterOwner = allString;
                }
            }
            return resultHelper;
        }

        /// <summary>
        /// This method is called from the Db Wizard
        /// </summary>
        /// <param name="dbResourceManager"></param>
        /// <returns></returns>
        public static ResultHelper DBOwnersHelper(DatabaseResourceManager dbResourceManager, string allString)
        {
            var resultHelper = DBValidateHelperWizard(dbResourceManager);

            if (resultHelper == null || !resultHelper.IsSuccess)
                return resultHelper ?? new ResultHelper(false, null);

            resultHelper = GetDBOwnersList(dbResourceManager);
            // Applies the same fallback for codes 20 and 2 as the studio overload.
            if (dbResourceManager.GTWCode == 20 || dbResourceManager.GTWCode == 2)
            {
                if (!resultHelper.IsSuccess && resultHelper.ErrorMessage == Resource.DataBaseNoOwnerErrMsg)
                {
                    resultHelper.IsSuccess = true;
                    resultHelper.DBHelperData = new ResultHelperDBData();
                    resultHelper.DBHelperData.FilterOwner = allString;
                }
            }
            return resultHelper;
        }
        #endregion
        #region ValidateDbasDb2

        /// <summary>
        /// This method is called from the studio (enviroment editor)
        /// </summary>
        /// <param name="envEditorData"></param>
        /// <param name="dbResourceManager"></param>
        /// <returns></returns>
        public static ResultHelper DBLibreriesHelper(IEnvironmentEditorData envEditorData, ref DatabaseResourceManager dbResourceManager)
        {
            string resultMessage = string.Empty;
            var resultHelper = new ResultHelper(false, null);
            if (!ValidateConnectionWrapper(envEditorData, ref dbResourceManager, out resultHelper))
            {
                return resultHelper;
            }
            var dbHelperData = new ResultHelperDBData();
            var azureConnection = false;
            // The out flag is required by GetAS400Libraries but is not read here.
            dbHelperData.OwnersOrLibrariesList = dbResourceManager.GetAS400Libraries(out azureConnection);
            if (dbHelperData.OwnersOrLibrariesList == null)
            {
                // IsSuccess keeps the wrapper's true value, so a missing or incomplete library
                // list is reported only through ErrorMessage.
                resultMessage = Resource.DataBaseNoLibrariesErrMsg;
            }
            else
            {
                var isLibraryMissing = false;
                // databaseName_Translated is a comma-separated list. Each entry must appear
                // exactly in the library list, with case and spaces significant, and the first
                // missing one stops the check. Example: "LIB1,LIB2" against [LIB1] reports
                // libraries missing.
                if (!string.IsNullOrEmpty(dbResourceManager.databaseName_Translated))
                {
                    var translatedDBNameSplit = dbResourceManager.databaseName_Translated.Split(',');
                    foreach (var tableName in translatedDBNameSplit)
                    {
                        if (dbHelperData.OwnersOrLibrariesList.IndexOf(tableName) == -1)
                        {
                            isLibraryMissing = true;
                            break;
                        }
                    }
                }
                if (isLibraryMissing)
                {
                    resultMessage = Resource.DataBaseLibrariesMissingErrMsg;
                }
            }
            resultHelper.ErrorMessage = resultMessage;
            resultHelper.DBHelperData = dbHelperData;
            return resultHelper;
        }

        #endregion
        #region DBTable columns
        /// <summary>
        /// Returns null when validation fails; otherwise returns the column list from
        /// GetTableColumn.
        /// </summary>
        public static List<string> DBTableColumnsHelper(DatabaseResourceManager dbResourceManager, string sqlStatementToUse)
        {
            var resultHelper = DBValidateHelperWizard(dbResourceManager);

            if (resultHelper == null || !resultHelper.IsSuccess)
                return null;

            return dbResourceManager.GetTableColumn(sqlStatementToUse);
        }
        #endregion
        /// <summary>
        /// Shared gate for the studio helpers. A null manager is built by ValidateConnection and
        /// handed back through ref so the caller can reuse it. It stays null if building or
        /// connecting fails. An existing manager is re-checked with
        /// CheckConnectionWithOptimization. A failure without a message gets the generic failure
        /// text, and the returned bool equals resultHelper.IsSuccess.
        /// </summary>
        private static bool ValidateConnectionWrapper(IEnvironmentEditorData envEditorData, ref DatabaseResourceManager dbResourceManager, out ResultHelper resultHelper)
        {
            bool isSuccess = false;
            string resultMessage = string.Empty;
            if (dbResourceManager == null)
            {
                dbResourceManager = ValidateConnection(envEditorData, out isSuccess, out resultMessage);
            }
            else
            {
                isSuccess = dbResourceManager.CheckConnectionWithOptimization(envEditorData, false);
            }
            if (!isSuccess && string.IsNullOrEmpty(resultMessage))
            {
                resultMessage = Resource.DataBaseConnectionFailedErrMsg;
            }
            resultHelper = new ResultHelper(isSuccess, resultMessage);
            return isSuccess;
        }
    }
}
