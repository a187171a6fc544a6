using System;
using System.Text;
using System.Threading;

namespace com.torrimex.util
{
    /// <summary>
    /// Helpers of the runtime: which thread is the GUI thread, and conversions of arrays.
    /// </summary>
    public static class Misc
    {
        [ThreadStatic]
        private static bool _isGuiThread;

        /// <summary>Marks the calling thread as the GUI thread.</summary>
        public static void MarkGuiThread()
        {
            _isGuiThread = true;
        }

        /// <summary>Marks the calling thread as a worker thread.</summary>
        public static void MarkWorkThread()
        {
            _isGuiThread = false;
        }

        /// <summary>True on a thread that was marked as the GUI thread.</summary>
        public static bool IsGuiThread()
        {
            return _isGuiThread;
        }

        /// <summary>
        /// Parses a ';' delimited list of numbers ("1;3;2") into an array; a null or empty string
        /// gives an empty array, a piece that is no number gives 0.
        /// </summary>
        public static int[] GetIntArray(String delimitedString)
        {
            String[] pieces = StrUtil.tokenize(delimitedString, ";");
            var result = new int[pieces.Length];
            for (int i = 0; i < pieces.Length; i++)
            {
                int value;
                result[i] = Int32.TryParse(pieces[i].Trim(), out value) ? value : 0;
            }
            return result;
        }

        /// <summary>The numbers joined by commas ("1,3,2"); null gives "".</summary>
        public static String GetCommaSeperatedString(int[] values)
        {
            if (values == null)
                return String.Empty;
            var sb = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0)
                    sb.Append(',');
                sb.Append(values[i]);
            }
            return sb.ToString();
        }

        /// <summary>True when the first length bytes of both arrays are equal.</summary>
        public static bool CompareByteArray(byte[] first, byte[] second, int length)
        {
            if (first == null || second == null)
                return first == second;
            if (first.Length < length || second.Length < length)
                return false;
            for (int i = 0; i < length; i++)
            {
                if (first[i] != second[i])
                    return false;
            }
            return true;
        }

        /// <summary>The same bits as signed bytes.</summary>
        public static sbyte[] ToSByteArray(byte[] bytes)
        {
            if (bytes == null)
                return null;
            var result = new sbyte[bytes.Length];
            Buffer.BlockCopy(bytes, 0, result, 0, bytes.Length);
            return result;
        }

        /// <summary>The same bits as unsigned bytes.</summary>
        public static byte[] ToByteArray(sbyte[] sbytes)
        {
            if (sbytes == null)
                return null;
            var result = new byte[sbytes.Length];
            Buffer.BlockCopy(sbytes, 0, result, 0, sbytes.Length);
            return result;
        }
    }
}
