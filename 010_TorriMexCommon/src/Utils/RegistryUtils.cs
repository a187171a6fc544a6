/*
 * Reads and writes values under the current user's registry hive, logs each outcome at debug
 * level, and reports success as a bool. Dialog window geometry (left, top, width and height) is
 * kept under the subkey path held in the shared static registryKey field. BuildRegistryKey must
 * set that path before ReadValues or WriteValues use it. The path prefix comes from a delegate
 * that callers have to assign first.
 */
using Microsoft.Win32;
using log4net;
using System;
using System.Reflection;
namespace TorriMex.Common.Utils
{
    public class RegistryUtils
    {
        public delegate string GetMagicRegistryKeyDelegate();
        /// <summary>
        /// Must be assigned before BuildRegistryKey runs, because that method invokes it without a
        /// null check.
        /// </summary>
        public static GetMagicRegistryKeyDelegate GetMagicRegistryKeyDelegateRef;
        public delegate string GetDialogRegistryKeyIdDelegate(string title);
        public static GetDialogRegistryKeyIdDelegate GetDialogRegistryKeyIdDelegateRef;
        private const string DIALOG_WINDOW_LEFT = "Left";
        private const string DIALOG_WINDOW_TOP = "Top";
        private const string DIALOG_WINDOW_WIDTH = "Width";
        private const string DIALOG_WINDOW_HEIGHT = "Height";
        /// <summary>
        /// Shared path used by ReadValues and WriteValues; it stays null until BuildRegistryKey
        /// sets it.
        /// </summary>
        public static string registryKey;
        #region Private Members

        /// <summary>
        /// ILog
        /// </summary>
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// RegistryKey
        /// </summary>
        private static RegistryKey baseRegistryKey = Registry.CurrentUser;
        #endregion Private Members

        #region Public Members
        /// <summary>
        /// Reads a key from the registry
        /// </summary>
        public static bool Read(string subKey, string key, out object value)
        {
            value = null;
            var ret = false;
            var log = string.Empty;
            // The subkey opens read-only and the result is null when it does not exist, which
            // gives false without an exception; this call sits outside the try block.
            var registryKey = baseRegistryKey.OpenSubKey(subKey);

            if (registryKey == null)
            {
                ret = false;
            }
            else
            {
                try
                {
                    // GetValue returns null when the value name is absent, so a missing value also
                    // reports false.
                    value = registryKey.GetValue(key);
                    if (value != null)
                    {
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                }
                catch(Exception ex)
                {
                    log = string.Format("Exception {0} occurred in reading registry with baseKey:{1} subkey:{2} key:{3} ", ex.ToString(), baseRegistryKey.ToString(), subKey, key);
                    RegistryUtils.log.Debug(log, ex);
                    ret = false;
                    // Returns early so that the failure message below is not logged a second time
                    // after the exception message.
                    return ret;
                }

            }

            if (ret == true)
            {
                log = string.Format("Successfully read the registry with baseKey:{0} subkey:{1} key:{2} ", baseRegistryKey.ToString(), subKey, key);
                RegistryUtils.log.Debug(log);
            }
            else
            {
                log = string.Format("Failed to read the registry with baseKey:{0} subkey:{1} key:{2} ", baseRegistryKey.ToString(), subKey, key);
                RegistryUtils.log.Debug(log);
            }

            return ret;
        }

        public static bool Write(string subKey, string key, object value, RegistryValueKind registryValueKind)
        {
            var log = string.Empty;
            try 
            {
                // CreateSubKey opens the subkey for writing and creates any missing levels of the
                // path.
                RegistryKey configKey = baseRegistryKey.CreateSubKey(subKey);
                configKey.SetValue(key, value, registryValueKind);
                log = string.Format("Successfully written the registry with baseKey:{0} subkey:{1} key:{2} ", baseRegistryKey.ToString(), subKey, key);
                RegistryUtils.log.Debug(log);
                return true;
            }
            catch (Exception ex)
            {
                log = string.Format("Exception {0} occurred in writing registry with baseKey:{1} subkey:{2} key:{3} ", ex.ToString(), baseRegistryKey.ToString(), subKey, key);
                RegistryUtils.log.Debug(log, ex);
                return false;
            }
        }

        #endregion Public Members

        /// <summary>
        /// The bool results are discarded, so an out value left null is the only sign that its
        /// subkey or value was missing.
        /// </summary>
        public static void ReadValues(out object left, out object top, out object width, out object height)
        {          
            Read(registryKey, DIALOG_WINDOW_LEFT, out left);
            Read(registryKey, DIALOG_WINDOW_TOP, out top);
            Read(registryKey, DIALOG_WINDOW_WIDTH, out width);
            Read(registryKey, DIALOG_WINDOW_HEIGHT, out height);
        }
        /// <summary>
        /// All four values are stored as registry strings, whatever their runtime type.
        /// </summary>
        public static void WriteValues(object left, object top, object width, object height)
        {
            Write(registryKey, DIALOG_WINDOW_LEFT, left, RegistryValueKind.String);
            Write(registryKey, DIALOG_WINDOW_TOP, top, RegistryValueKind.String);
            Write(registryKey, DIALOG_WINDOW_WIDTH, width, RegistryValueKind.String);
            Write(registryKey, DIALOG_WINDOW_HEIGHT, height, RegistryValueKind.String);
        }

        public static void BuildRegistryKey(string text)
        {            
            // Example: a delegate result of "Software\App" and text "Options" gives
            // "Software\App\Dialog Window\Options".
            RegistryUtils.registryKey = GetMagicRegistryKeyDelegateRef() + "\\Dialog Window\\" + text;
        }
    }
}
