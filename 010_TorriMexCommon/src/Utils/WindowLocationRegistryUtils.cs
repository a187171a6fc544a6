/*
 * Stores and reads dialog window geometry (left, top, width, height and an optional splitter
 * value) as registry values under baseRegistryKey. Read and Write each handle one value, log every
 * outcome at debug level and turn a caught exception into a false return. ReadValues and
 * WriteValues apply them to the fixed value names. The parameterless overloads use the shared
 * static registryKey, which BuildRegistryKey sets only when GetMagicRegistryKeyDelegateRef is
 * assigned.
 */
using System;
using Microsoft.Win32;
using System.Reflection;
using log4net;

namespace TorriMex.Common.Utils
{
    public class WindowLocationRegistryUtils
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public delegate string GetDialogRegistryKeyIdDelegate(string title);
        public delegate string GetMagicRegistryKeyDelegate();

        /// <summary>
        /// Supplies the root subkey path. While it is null, BuildRegistryKey does nothing and
        /// registryKey keeps its previous value.
        /// </summary>
        public static GetMagicRegistryKeyDelegate GetMagicRegistryKeyDelegateRef;
        public static GetDialogRegistryKeyIdDelegate GetDialogRegistryKeyIdDelegateRef;

        private const string DIALOG_WINDOW_LEFT = "Left";
        private const string DIALOG_WINDOW_TOP = "Top";
        private const string DIALOG_WINDOW_WIDTH = "Width";
        private const string DIALOG_WINDOW_HEIGHT = "Height";

        /// <summary>
        /// Middle segment of the key BuildRegistryKey composes: the root, then this, then the
        /// dialog text, joined by backslashes.
        /// </summary>
        public const string DIALOG_WINDOW = @"Dialog Window";
        private const string SPLITTER = "Splitter";
        public const Char SLASH = '\\';

        /// <summary>
        /// Subkey, relative to baseRegistryKey, that the parameterless ReadValues and WriteValues
        /// overloads use.
        /// </summary>
        public static string registryKey;
        /// <summary>
        /// Hive that every read and write is relative to. It is Registry.CurrentUser unless
        /// reassigned.
        /// </summary>
        public static RegistryKey baseRegistryKey = Registry.CurrentUser;

        /// <summary>
        /// Returns true only when the subkey exists and holds a non-null value named key. Otherwise
        /// value stays null.
        /// </summary>
        public static bool Read(string subKey, string key, out Object value)
        {
            value = null;
            bool result = false;
            string message = string.Empty;
            RegistryKey re = baseRegistryKey.OpenSubKey(subKey);

            if (re == null)
            {
                    result = false;
            }
            else
            {
                // Only GetValue is guarded here. An exception thrown by OpenSubKey above reaches
                // the caller.
                try
                {
                    value = re.GetValue(key);
                    if (value != null)
                        result = true;
                    else
                        result = false;
                }
                catch (Exception e)
                {
                    message = "Exception " + e.ToString() + " occurred in reading registry with baseKey:" + baseRegistryKey.ToString() + " subkey:" + subKey + " key:" + key + " ";
                    log.Debug(message, e);
                    result = false;
                    // Returning early means a caught exception logs only its own message, not the
                    // failure message below.
                    return result;
                }
            }

            if (result)
            {
                message = "Successfully read the registry with baseKey:" + baseRegistryKey.ToString() + " subkey:" + subKey + " key:" + key + " ";
                log.Debug(message);
            }
            else
            {
                message = "Failed to read the registry with baseKey:" + baseRegistryKey.ToString() + " subkey:" + subKey + " key:" + key + " ";
                log.Debug(message);
            }
            return result;
        }

       

        /// <summary>
        /// CreateSubKey opens the subkey or creates it, so the first write succeeds. Any exception
        /// is logged and reported as false.
        /// </summary>
        public static bool Write(string subKey, string key, Object value, RegistryValueKind registryValueKind)
        {
            string message = string.Empty;
            try
            {
                RegistryKey re = baseRegistryKey.CreateSubKey(subKey);
                re.SetValue(key, value, registryValueKind);
                message = "Successfully written the registry with baseKey:" + baseRegistryKey.ToString() + " subkey:" + subKey + " key:" + key + " ";
                log.Debug(message);
                return true;
            }
            catch (Exception e)
            {
                message = "Exception " + e.ToString() + " occurred in writing registry with baseKey:" + baseRegistryKey.ToString() + " subkey:" + subKey + " key:" + key + " ";
                log.Debug(message, e);
            }
            return false;
        }


        /// <summary>
        /// The results of Read are discarded, so a missing value simply comes back as null.
        /// </summary>
        public static void ReadValues(out Object left, out Object top, out Object width, out Object height)
        {
            Read(registryKey, DIALOG_WINDOW_LEFT, out left);
            Read(registryKey, DIALOG_WINDOW_TOP, out top);
            Read(registryKey, DIALOG_WINDOW_WIDTH, out width);
            Read(registryKey, DIALOG_WINDOW_HEIGHT, out height);
        }

        public static void ReadValues(string key, out Object left, out Object top, out Object width, out Object height, out object splitter)
        {
            Read(key, DIALOG_WINDOW_LEFT, out left);
            Read(key, DIALOG_WINDOW_TOP, out top);
            Read(key, DIALOG_WINDOW_WIDTH, out width);
            Read(key, DIALOG_WINDOW_HEIGHT, out height);
            Read(key, SPLITTER, out splitter);
        }



        /// <summary>
        /// Null arguments are skipped, so the values already stored stay untouched. Each non-null
        /// argument is stored as a string value.
        /// </summary>
        public static void WriteValues(string key, Object left, Object top, Object width, Object height, object splitter)
        {
            if (left != null)
            {
                Write(key, DIALOG_WINDOW_LEFT, left, RegistryValueKind.String);
            }
            if (top != null)
            {
                Write(key, DIALOG_WINDOW_TOP, top, RegistryValueKind.String);

            }
            if (width != null)
            {
                Write(key, DIALOG_WINDOW_WIDTH, width, RegistryValueKind.String);

            }
            if (height != null)
            {
                Write(key, DIALOG_WINDOW_HEIGHT, height, RegistryValueKind.String);
            }
            if (splitter != null)
            {
                Write(key, SPLITTER, splitter, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Nulls are not filtered here. SetValue rejects a null value, and Write catches and logs
        /// that as a false result.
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
            if (GetMagicRegistryKeyDelegateRef != null)
            {
                // For example, root "Software\App" and text "Options" give "Software\App\Dialog
                // Window\Options".
                registryKey = GetMagicRegistryKeyDelegateRef() + '\\' + DIALOG_WINDOW +  '\\' + text;
            }
        }
    }
}
