using System;

namespace TorriMex.Studio.Utils
{
    public static class StringUtils
    {
        /// <summary>
        /// Text read from a fixed-size native buffer: it ends at the first terminating zero, and
        /// the unused rest of the buffer is dropped.
        /// </summary>
        public static String GetUnicodeString(String buffer)
        {
            if (buffer == null)
                return String.Empty;

            int end = buffer.IndexOf('\0');
            return end < 0 ? buffer : buffer.Substring(0, end);
        }
    }
}
