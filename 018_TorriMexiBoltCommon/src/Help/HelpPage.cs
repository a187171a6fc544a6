/*
 * Opens the HTML help in a browser. ShowHelp takes the calling assembly and builds the help
 * location through GetHelpFile, which may also shorten the key. It then chooses a browser
 * executable from the user's http association and starts it with the location plus key as one
 * quoted argument. Any SystemException on the way is shown in a message box and logged, not
 * thrown.
 */
namespace Torrimex.iBolt.Common.Help
{
    #region Using Directives

    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    using Torrimex.iBolt.Common.Logger;

    using Microsoft.Win32;
    using Torrimex.iBolt.Common;

    #endregion

    public static    class HelpPage
    {
        #region Public Methods

        /// <summary>
        /// For the three core assemblies, only the first non-empty part before this separator is
        /// kept. For example, "Topic| |More" becomes "Topic". A key made only of separators leaves
        /// no parts, and the resulting IndexOutOfRangeException is caught by ShowHelp.
        /// </summary>
        public const string HelpKeySplitter = "| |";

        public const string AddOnConnectorPathEnd = @"\UI\LIB";

        const string EnvEditorDllName = "EnvEditorLib.dll";


        const string IBoltCommonDllName = "iBolt.Common.dll";

        const string IBoltDllName = "iBolt.dll";
       
        /// <summary>
        ///   Show the iBolt HTML Help as specific key
        /// </summary>
        public static void ShowHelp(string helpKey)
        {
            try
            {
                // The calling assembly must be read here, because inside GetHelpFile it would be
                // this assembly.
                Assembly callingAssembly = Assembly.GetCallingAssembly();
                var helpPage = GetHelpFile(callingAssembly, ref helpKey);
                // The quotes keep a help path with spaces together as one argument. The key is
                // appended directly after the fixed fragment ending in "IBOLTHELP/".
                Process.Start(new ProcessStartInfo(GetDefaultBrowser(), "\"" + helpPage + helpKey + "\""));
            }
            catch (SystemException ex)
            {
                MessageBox.Show(string.Format("ERROR: {0}", ex));
                iBLog.AddToLogger(ex, "");
            }
        }

  
   
   
        /// <summary>
        /// Set the help file absolute location  
        /// </summary>
        private static string GetHelpFile(Assembly callingAssembly, ref string helpKey)
        {
            // The same location is returned on every path. Only helpKey, passed by ref, can
            // change.
            string assemblyLocation = String.Format(@"file:///{0}", Path.Combine(Utils.GetHelpFolder(), "HTML", "topic.htm?rhcsh=1?rhmapno=100#t=mergedProjects/IBOLTHELP/"));
            // When the caller's directory is empty or the key is empty, the key is left as given.
            if (string.IsNullOrEmpty(Path.GetDirectoryName(callingAssembly.Location)) || string.IsNullOrEmpty(helpKey))
            {
                return assemblyLocation;
            }
            
            // ManifestModule.Name is the module's file name, compared here case-sensitively. Keys
            // from every other assembly keep their separator parts.
            if (callingAssembly.ManifestModule.Name == EnvEditorDllName || 
                callingAssembly.ManifestModule.Name == IBoltCommonDllName ||
                callingAssembly.ManifestModule.Name == IBoltDllName)
            {
                string[] temp = helpKey.Split(new[] { HelpKeySplitter }, StringSplitOptions.RemoveEmptyEntries);
                helpKey = temp[0];
            }
            return assemblyLocation;
        }

        /// <summary>
        /// Gets the default browser.
        /// </summary>
        /// <returns></returns>
        private static string GetDefaultBrowser()
        {
            // Default is IE
            string result = "iexplore.exe";

            // A missing key or Progid value leaves iexplore.exe as the result.
            using (RegistryKey userChoiceKey =
                Registry.CurrentUser.OpenSubKey(
                    @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice"))
            {
                if (userChoiceKey != null)
                {
                    object progIdValue = userChoiceKey.GetValue("Progid");
                    if (progIdValue != null)
                    {
                        // The names are checked in this order, so a ProgId containing several of
                        // them gets the first. A ProgId matching none also keeps iexplore.exe.
                        if (progIdValue.ToString().ToLower().Contains("chrome"))
                        {
                            result = "chrome.exe";
                        }
                        else if (progIdValue.ToString().ToLower().Contains("firefox"))
                        {
                            result = "firefox.exe";
                        }
                        else if (progIdValue.ToString().ToLower().Contains("safari"))
                        {
                            result = "safari.exe";
                        }
                        else if (progIdValue.ToString().ToLower().Contains("opera"))
                        {
                            result = "opera.exe";
                        }
                        else if (progIdValue.ToString().ToLower().Contains("msedge"))
                        {
                            result = "msedge.exe";
                        }
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
