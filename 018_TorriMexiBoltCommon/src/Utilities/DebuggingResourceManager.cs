/*
 * Marks every lookup so its result shows on screen: a found value "Save" comes back as "#Save#",
 * and a missing "Title" comes back as "Title(!)" instead of null.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Torrimex.iBolt.Common.Utilities
{
    public class DebuggingResourceManager : ResourceManager
    {
        public DebuggingResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
        {
        }

        public override string GetString(string name, CultureInfo culture)
        {
            var result = base.GetString(name, culture);
            if (result == null)
                return name + "(!)";
            return "#" + result + "#";
        }
    }
}
