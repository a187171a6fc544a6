using System;
using System.Globalization;
using System.Resources;

namespace com.torrimex.util
{
    /// <summary>
    /// The resources that localized enum texts are read from. The program that shows them sets
    /// ResourceManager once; until then every lookup gives null.
    /// </summary>
    public static class MgResourceManager
    {
        public static ResourceManager ResourceManager { get; set; }

        /// <summary>The string under key in the given culture, or null.</summary>
        public static String GetString(String key, CultureInfo culture = null)
        {
            if (ResourceManager == null || String.IsNullOrEmpty(key))
                return null;
            return ResourceManager.GetObject(key, culture) as String;
        }
    }
}
