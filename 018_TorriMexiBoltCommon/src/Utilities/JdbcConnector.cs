using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.Utilities
{
    /// <summary>
    /// Calls static methods of the add-on's JDBC assembly by name through reflection, so the add-on
    /// is only needed when these helpers run.
    /// </summary>
    public static class JdbcConnector
    {
        /// <summary>
        /// The assembly is looked up on every call; a missing file, type or method throws rather
        /// than returning null.
        /// </summary>
        private static object Invoke(string method, params object[] args)
        {
            return Assembly.LoadFrom(
                Path.Combine(Utils.GetAddOnAdaptorsFolderPath(), "JDBC\\ui\\lib\\JDBC.dll")
                )
                .GetType("TorriMex.JDBC.JdbcConnectorJni")
                .GetMethod(method, BindingFlags.Public | BindingFlags.Static)
                .Invoke(null, args);
        }

        public static int GTWCode(string jdbcUrl)
        {
            string odbcDriverName;
            return GTWCode(jdbcUrl, out odbcDriverName);
        }

        public static int GTWCode(string jdbcUrl, out string odbcDriverName)
        {
            // The add-on returns a pair: the gateway code, then the ODBC driver name.
            var tupleResult = (Tuple<int, string>)Invoke("GtwData", jdbcUrl);
            odbcDriverName = tupleResult.Item2;
            return tupleResult.Item1;
        }

        public static string ServerName(string jdbcUrl)
        {
            return (string)Invoke("ServerName", jdbcUrl);
        }

        public static void Validate(string jdbcUrl, string dataBase, string user, string password, string useLocalAgent, string localAgentName)
        {
            Invoke("Validate", jdbcUrl, dataBase, user, password, useLocalAgent, localAgentName, MagicIniPath);
        }

        public static List<string> Owners(string jdbcUrl, string dataBase, string user, string password, string useLocalAgent, string localAgentName)
        {
            return (List<string>)Invoke("Owners", jdbcUrl, dataBase, user, password, useLocalAgent, localAgentName, MagicIniPath);
        }

        public static List<string> Tables(string jdbcUrl, string dataBase, string user, string password, string owner, string useLocalAgent, string localAgentName)
        {
            return (List<string>)Invoke("Tables", jdbcUrl, dataBase, user, password, owner, useLocalAgent, localAgentName, MagicIniPath);
        }

        public static List<string> Columns(string jdbcUrl, string dataBase, string user, string password, string sqlStatement, string useLocalAgent, string localAgentName)
        {
            return (List<string>)Invoke("Columns", jdbcUrl, dataBase, user, password, sqlStatement, useLocalAgent, localAgentName, MagicIniPath);
        }

        /// <summary>
        /// Validate, Owners, Tables and Columns always pass this path as their last argument.
        /// </summary>
        private static string MagicIniPath
        {
            get
            {
                return Path.Combine(Utils.GetGartaNiaFolderPath(), "magic.ini");
            }
        }
    }
}
