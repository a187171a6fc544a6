/*
 * Keeps a non-breaking space character and a one-character string made from it.
 */
namespace TorriMex.Common
{
    public static class Constants
    {
        public static readonly string NewLineSurrogate = new string(HardSpaceCharacter, 1);

        public const char HardSpaceCharacter = '\u00A0';
    }
}
