/*
 * Shared string constants: the presentation group names, where Any is "*", and two further fixed
 * strings.
 */
namespace Torrimex.iBolt.Common
{
    public class iBCommonConstants
    {


        public static class PresentationGroups
        {
            public const string Any = "*";
            public const string Documentation = "doc";
            public const string Display = "display";
        }

        public const string MAGIC_XPI = "Magic xpi";
        public const string MAGIX_XPI_MAGICDBA = "*LIBL";


    }

}
