/*
 * A lazily created single instance that reads, writes and deletes named values under
 * HKEY_CURRENT_USER subkeys given as paths. MAGIC_REG_KEY_HYBRID builds such a path by appending
 * the VisualStudioForms segment to the environment's registry key.
 */
using System;
using Microsoft.Win32;
using log4net;

namespace Studio.VSIntegration
{
    public sealed class MgRegistry
    {
        private static MgRegistry instance;
        static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        public string MAGIC_REG_KEY_HYBRID
        {
            // The constant starts and ends with a backslash, so the result is the environment key
            // followed by \VisualStudioForms\ with a trailing separator.
            get { return TorriMex.Studio.Environment.StudioEnvironment.EnvironmentItem.MagicRegistryKey + MAGIC_REG_VISUAL_STUDIO_FORMS_KEY; }
        }

        public static MgRegistry Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MgRegistry();
                }

                return instance;
            }
        }

        private MgRegistry()
        {
        }


        private const string MAGIC_REG_VISUAL_STUDIO_FORMS_KEY = "\\VisualStudioForms\\";


        public object GetCurrentUserKeyValue(string registryKey, string keyName)
        {
            object registryValue = null;
            // The key is opened with write access; a missing subkey leaves regKey null and the
            // method returns null, as it also does for a missing value.
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(registryKey, true))
            {
                if (regKey != null)
                {
                    registryValue = regKey.GetValue(keyName, null);
                }
            }
            return registryValue;
        }


        public void SetCurrentUserKeyValue(string registryKey, string keyName, object value)
        {
            // CreateSubKey opens the subkey or creates it along with any missing parents, so the
            // key need not exist before a value is set.
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(registryKey))
            {
                if (regKey != null)
                {
                    regKey.SetValue(keyName, value);
                }
            }
        }


		/// <summary>
        /// Delete a value stored in the user's regsitry
        /// </summary>
        /// <param name="registryKey">The full path of the key</param>
        /// <param name="keyName">The name of the value</param>
        public void DeleteCurrentUserKeyValue(String registryKey, String keyName)
		{
            // A missing key or value is ignored, and any exception while opening or deleting is
            // caught, so this call never throws.
            try
            {
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(registryKey, true))
                {
                    if (regKey != null)
                    {
                        regKey.DeleteValue(keyName, false); 
                    }
                }
            }
            catch (Exception)
            {
            }
		}
    }
}
