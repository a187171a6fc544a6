using System;
using System.Collections.Generic;

namespace com.torrimex.util
{
    /// <summary>
    /// String helpers of the runtime.
    /// </summary>
    public static class StrUtil
    {
        /// <summary>
        /// Splits str at any of the characters of delimiters; empty pieces between two delimiters
        /// are dropped, so "a$$b$" gives "a" and "b". A null or empty string gives no tokens.
        /// </summary>
        public static String[] tokenize(String str, String delimiters)
        {
            if (String.IsNullOrEmpty(str))
                return new String[0];
            if (String.IsNullOrEmpty(delimiters))
                return new[] { str };

            return str.Split(delimiters.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
