using System;
using System.Collections.Generic;

namespace Torrimex.iBolt.Common.Configuration
{
    /// <summary>
    /// The studio's shared settings. Default stays null until the host loads them, and
    /// CommonResources reads "DebugLocalization" from it.
    /// </summary>
    public class SharedSettings
    {
        private readonly Dictionary<string, string> properties;

        public SharedSettings(Dictionary<string, string> properties)
        {
            this.properties = properties;
        }

        public static SharedSettings Default { get; set; }

        public bool GetBooleanProperty(string name, bool defaultValue)
        {
            string value;
            bool result;
            if (properties.TryGetValue(name, out value) && bool.TryParse(value, out result))
                return result;
            return defaultValue;
        }
    }
}
